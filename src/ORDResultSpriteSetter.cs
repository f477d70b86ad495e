/*
 * Gives the three result-screen labels, found by name as direct children in Awake, sprites cut
 * from the shared GUI atlas. Because of ExecuteInEditMode, this also runs in the editor.
 */
using UnityEngine;

using UnityEngine.UI;

[ExecuteInEditMode]
public class ORDResultSpriteSetter : MonoBehaviour {

	// Use this for initialization
	void Awake () {

		 this.m_ImageLabelMileage = this.gameObject.transform.FindChild("ImageLabelResultORDMileage").gameObject;
		 this.m_ImageLabelHeaderTitle = this.gameObject.transform.FindChild("ImageLabelResultORDHeaderTitle").gameObject;
		 this.m_ImageLabelFooterTitle = this.gameObject.transform.FindChild("ImageLabelResultORDFooterTitle").gameObject;
		
	 	Vector2 spriteSheetSize = new Vector2(Common.TEXTURE_GUI_SIZE, Common.TEXTURE_GUI_SIZE);
		 // The mileage and header labels are adjacent on the top row, since 588 + 142 = 730. Pivot
		 // Vector2.zero is the sprite's bottom-left corner.
		 this.m_ImageLabelMileage.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect( 588f,   0f,  142f,   47f)), Vector2.zero);
		 this.m_ImageLabelHeaderTitle.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect( 730f,   0f,  260f,   40f)), Vector2.zero);
		 this.m_ImageLabelFooterTitle.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect(   0f, 180f,  382f,   70f)), Vector2.zero);
	
	}
	
	private GameObject m_ImageLabelMileage;
	private GameObject m_ImageLabelHeaderTitle;
	private GameObject m_ImageLabelFooterTitle;

}
