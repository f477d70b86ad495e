/*
 * Fills the menu's images with sprites cut from the shared GUI texture atlas. In Awake, which also
 * runs in the editor, it finds six direct children by name and gives each child's Image a sprite.
 * Each sprite is made from a pixel rectangle passed with the atlas size to
 * GARNETORCommon.makeSpriteRect. A missing child makes FindChild return null, and Awake then
 * throws on that line.
 */
using UnityEngine;

using UnityEngine.UI;

[ExecuteInEditMode]
public class ORDMenuSpriteSetter : MonoBehaviour {

	// Use this for initialization
	void Awake () {

		 this.m_ButtonUnityChan = this.gameObject.transform.FindChild("ButtonUnityChan").gameObject;
		 this.m_ButtonChichimo = this.gameObject.transform.FindChild("ButtonChichimo").gameObject;
		 this.m_ButtonImagawasan = this.gameObject.transform.FindChild("ButtonImagawasan").gameObject;
		 this.m_ImageLabelHighestMileage = this.gameObject.transform.FindChild("ImageLabelHighestMileage").gameObject;
		 this.m_ImageLabelDefecate = this.gameObject.transform.FindChild("ImageLabelDefecate").gameObject;
		 this.m_ImageLabelLogo = this.gameObject.transform.FindChild("ImageLabelLogo").gameObject;
		
	 	// The atlas is treated as a square of side TEXTURE_GUI_SIZE for every rectangle below.
	 	Vector2 spriteSheetSize = new Vector2(Common.TEXTURE_GUI_SIZE, Common.TEXTURE_GUI_SIZE);
		 // The three character buttons share one 139 by 98 size; UnityChan and Chichimo sit side
		 // by side on the top row, since 311 + 139 = 450. Pivot Vector2.zero is the bottom-left
		 // corner.
		 this.m_ButtonUnityChan.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect( 311f,   0f,  139f,   98f)), Vector2.zero);
		 this.m_ButtonChichimo.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect( 450f,   0f,  139f,   98f)), Vector2.zero);
		 this.m_ButtonImagawasan.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect( 674f, 668f,  139f,   98f)), Vector2.zero);
		 this.m_ImageLabelHighestMileage.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect(   0f, 248f,  569f,   86f)), Vector2.zero);
		 this.m_ImageLabelDefecate.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect( 569f, 288f,  371f,   40f)), Vector2.zero);
		 this.m_ImageLabelLogo.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect( 863f, 612f,  160f,  178f)), Vector2.zero);
	
	}
	
	/// <summary>
	/// These fields are used only in Awake, to receive their sprites.
	/// </summary>
	private GameObject m_ButtonUnityChan;
	private GameObject m_ButtonChichimo;
	private GameObject m_ButtonImagawasan;
	private GameObject m_ImageLabelHighestMileage;
	private GameObject m_ImageLabelDefecate;
	private GameObject m_ImageLabelLogo;

}
