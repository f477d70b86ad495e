/*
 * Gives each result-screen child Image a sprite cut from Common.Instance.guiTex. ExecuteInEditMode
 * makes Awake run in the editor too, so the artwork appears while editing. Children are found by
 * exact name, and the names must match ResultController's.
 */
using UnityEngine;

[ExecuteInEditMode]
public class ResultSpriteSetter : MonoBehaviour 
{
	private GameObject m_ButtonRetry;
	private GameObject m_ButtonRank;
	private GameObject m_ButtonMenu;
	private GameObject m_ButtonFacebook;
	private GameObject m_ButtonTwitter;
	private GameObject m_ButtonLine;
	private GameObject m_ButtonReview;
	private GameObject m_LabelSNS;
	private GameObject m_LabelReview;
	
	void Awake() {
		// A missing child makes FindChild return null and the .gameObject access throw, so all
		// nine names must be present.
		m_ButtonRetry = gameObject.transform.FindChild("ButtonResultRetry").gameObject;
		m_ButtonRank = gameObject.transform.FindChild("ButtonResultRank").gameObject;
		m_ButtonMenu = gameObject.transform.FindChild("ButtonResultMenu").gameObject;
		m_ButtonFacebook = gameObject.transform.FindChild("ButtonResultFacebook").gameObject;
		m_ButtonTwitter = gameObject.transform.FindChild("ButtonResultTwitter").gameObject;
		m_ButtonLine = gameObject.transform.FindChild("ButtonResultLine").gameObject;
		m_ButtonReview = gameObject.transform.FindChild("ButtonResultReview").gameObject;
		m_LabelSNS = gameObject.transform.FindChild("ImageLabelResultSNS").gameObject;
		m_LabelReview = gameObject.transform.FindChild("ImageLabelResultReview").gameObject;

		// The same square size built from Common.TEXTURE_GUI_SIZE goes with every region.
		Vector2 imageSize = new Vector2(Common.TEXTURE_GUI_SIZE, Common.TEXTURE_GUI_SIZE);
		// Each sprite is newly created with a bottom-left pivot (Vector2.zero) every time Awake
		// runs.
		m_ButtonRetry.GetComponent<UnityEngine.UI.Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(imageSize,new Rect(551, 99, 185, 79)), Vector2.zero);
		// The rank button's region is the only one not also used by PauseSpriteSetter; the rest
		// repeat the pause screen's numbers exactly.
		m_ButtonRank.GetComponent<UnityEngine.UI.Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(imageSize,new Rect(0, 99, 185, 79)), Vector2.zero);
		m_ButtonMenu.GetComponent<UnityEngine.UI.Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(imageSize,new Rect(734, 99, 185, 79)), Vector2.zero);
		m_ButtonFacebook.GetComponent<UnityEngine.UI.Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(imageSize,new Rect(590, 46, 52, 52)), Vector2.zero);
		m_ButtonTwitter.GetComponent<UnityEngine.UI.Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(imageSize,new Rect(652, 48, 54, 48)), Vector2.zero);
		m_ButtonLine.GetComponent<UnityEngine.UI.Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(imageSize,new Rect(715, 46, 52, 52)), Vector2.zero);
		m_ButtonReview.GetComponent<UnityEngine.UI.Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(imageSize,new Rect(775, 46, 56, 52)), Vector2.zero);
		m_LabelSNS.GetComponent<UnityEngine.UI.Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(imageSize,new Rect(382, 179, 234, 49)), Vector2.zero);
		m_LabelReview.GetComponent<UnityEngine.UI.Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(imageSize,new Rect(634, 179, 176, 64)), Vector2.zero);
	}
}
