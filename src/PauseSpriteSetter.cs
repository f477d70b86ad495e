/*
 * Gives each pause-overlay child Image a sprite cut from the shared GUI texture in
 * Common.Instance.guiTex. Because of ExecuteInEditMode, Awake also runs in the editor, so the
 * artwork appears while the scene is being edited as well as at run time. Children are found by
 * exact name, and the names are the same strings PauseController binds to.
 */
using UnityEngine;

[ExecuteInEditMode]
public class PauseSpriteSetter : MonoBehaviour 
{
	private GameObject m_LabelPause;
	private GameObject m_ButtonRetry;
	private GameObject m_ButtonMenu;
	private GameObject m_ButtonClose;
	private GameObject m_ButtonFacebook;
	private GameObject m_ButtonTwitter;
	private GameObject m_ButtonLine;
	private GameObject m_ButtonReview;
	private GameObject m_LabelSNS;
	private GameObject m_LabelReview;

	void Awake() {
		// FindChild returns null when no child has the name, and the following .gameObject access
		// then throws. All ten named children must therefore exist under this object before Awake
		// runs.
		m_LabelPause = gameObject.transform.FindChild("ImageLabelPause").gameObject;
		m_ButtonRetry = gameObject.transform.FindChild("ButtonPauseRetry").gameObject;
		m_ButtonMenu = gameObject.transform.FindChild("ButtonPauseMenu").gameObject;
		m_ButtonClose = gameObject.transform.FindChild("ButtonPauseClose").gameObject;
		m_ButtonFacebook = gameObject.transform.FindChild("ButtonPauseFacebook").gameObject;
		m_ButtonTwitter = gameObject.transform.FindChild("ButtonPauseTwitter").gameObject;
		m_ButtonLine = gameObject.transform.FindChild("ButtonPauseLine").gameObject;
		m_ButtonReview = gameObject.transform.FindChild("ButtonPauseReview").gameObject;
		m_LabelSNS = gameObject.transform.FindChild("ImageLabelPauseSNS").gameObject;
		m_LabelReview = gameObject.transform.FindChild("ImageLabelPauseReview").gameObject;
		
		// Every region passed to GARNETORCommon.makeSpriteRect comes with this same square size,
		// built from Common.TEXTURE_GUI_SIZE on both axes.
		Vector2 imageSize = new Vector2(Common.TEXTURE_GUI_SIZE, Common.TEXTURE_GUI_SIZE);
		// Each line creates a new sprite whose pivot is Vector2.zero, which is the bottom-left
		// corner in Sprite.Create's normalized pivot space. The regions for retry, menu, the share
		// and review buttons and the two section labels use the same numbers as
		// ResultSpriteSetter, so both screens show the same artwork for them.
		m_LabelPause.GetComponent<UnityEngine.UI.Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(imageSize,new Rect(782, 329, 208, 69)), Vector2.zero);
		m_ButtonRetry.GetComponent<UnityEngine.UI.Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(imageSize,new Rect(551, 99, 185, 79)), Vector2.zero);
		m_ButtonMenu.GetComponent<UnityEngine.UI.Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(imageSize,new Rect(734, 99, 185, 79)), Vector2.zero);
		m_ButtonClose.GetComponent<UnityEngine.UI.Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(imageSize,new Rect(595, 447, 96, 96)), Vector2.zero);
		m_ButtonFacebook.GetComponent<UnityEngine.UI.Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(imageSize,new Rect(590, 46, 52, 52)), Vector2.zero);
		m_ButtonTwitter.GetComponent<UnityEngine.UI.Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(imageSize,new Rect(652, 48, 54, 48)), Vector2.zero);
		m_ButtonLine.GetComponent<UnityEngine.UI.Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(imageSize,new Rect(715, 46, 52, 52)), Vector2.zero);
		m_ButtonReview.GetComponent<UnityEngine.UI.Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(imageSize,new Rect(775, 46, 56, 52)), Vector2.zero);
		m_LabelSNS.GetComponent<UnityEngine.UI.Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(imageSize,new Rect(382, 179, 234, 49)), Vector2.zero);
		m_LabelReview.GetComponent<UnityEngine.UI.Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(imageSize,new Rect(634, 179, 176, 64)), Vector2.zero);
	}
}
