/*
 * Sets the sprites of the four menu buttons from the shared GUI texture when the object wakes.
 * ExecuteInEditMode makes this also run in the editor, so the sprites show there. Each child named
 * below must exist, or the lookup throws.
 */
using UnityEngine;

[ExecuteInEditMode]
public class MenuSpriteSetter : MonoBehaviour
{
	private GameObject m_ButtonStart;
	private GameObject m_ButtonRank;
	private GameObject m_ButtonHelp;
	private GameObject m_ButtonApps;
	
	void Awake() 
	{
		m_ButtonStart = gameObject.transform.FindChild("ButtonStart").gameObject;
		m_ButtonRank = gameObject.transform.FindChild("ButtonRank").gameObject;
		m_ButtonHelp = gameObject.transform.FindChild("ButtonHelp").gameObject;
		m_ButtonApps = gameObject.transform.FindChild("ButtonApps").gameObject;
		// Each pixel rect is converted by makeSpriteRect against a square texture of
		// TEXTURE_GUI_SIZE. Start takes the top row, and the other three sit side by side in the
		// row at y 99.
		Vector2 texSize = new Vector2(Common.TEXTURE_GUI_SIZE,Common.TEXTURE_GUI_SIZE);
		// In Sprite.Create the pivot is normalized, so Vector2.zero puts it at the sprite's
		// bottom-left corner.
		m_ButtonStart.GetComponent<UnityEngine.UI.Image>().sprite = Sprite.Create(Common.Instance.guiTex,GARNETORCommon.makeSpriteRect(texSize,new Rect(0,0,312,99)),Vector2.zero);
		m_ButtonRank.GetComponent<UnityEngine.UI.Image>().sprite = Sprite.Create(Common.Instance.guiTex,GARNETORCommon.makeSpriteRect(texSize,new Rect(0,99,185,78)),Vector2.zero);
		m_ButtonHelp.GetComponent<UnityEngine.UI.Image>().sprite = Sprite.Create(Common.Instance.guiTex,GARNETORCommon.makeSpriteRect(texSize,new Rect(185,99,183,78)),Vector2.zero);
		m_ButtonApps.GetComponent<UnityEngine.UI.Image>().sprite = Sprite.Create(Common.Instance.guiTex,GARNETORCommon.makeSpriteRect(texSize,new Rect(367,99,185,78)),Vector2.zero);
	}
}
