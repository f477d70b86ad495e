/*
 * Fills the in-game UI with sprites cut from one shared GUI texture atlas. In Awake it looks up
 * fixed child paths under the GameStart, Game and GameFinish groups and directly under this
 * object. It then gives each child's Image a sprite made from a pixel rectangle of
 * Common.Instance.guiTex, with the rectangle passed through GARNETORCommon.makeSpriteRect together
 * with the atlas size. Transform.FindChild returns null for a path that is absent, so reading
 * .gameObject on it throws. Awake then stops at that line, leaving that field and every later one
 * unassigned.
 */
using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// ExecuteInEditMode makes Awake run in the editor as well, so the sprites appear in the scene view
/// without entering play mode.
/// </summary>
[ExecuteInEditMode]
public class ORDGameSpriteSetter : MonoBehaviour {

	// Use this for initialization
	void Awake () {

		 // Paths are relative to this object's transform, and each slash descends one level, so
		 // GameStart must be a direct child holding this label.
		 this.m_ImageLabelGameKeepATap = this.gameObject.transform.FindChild("GameStart/ImageLabelGameKeepATap").gameObject;
		 this.m_ImageLabelGame3 = this.gameObject.transform.FindChild("GameStart/ImageLabelGame3").gameObject;
		 this.m_ImageLabelGame2 = this.gameObject.transform.FindChild("GameStart/ImageLabelGame2").gameObject;
		 this.m_ImageLabelGame1 = this.gameObject.transform.FindChild("GameStart/ImageLabelGame1").gameObject;
		 this.m_ImageLabelGameGO = this.gameObject.transform.FindChild("GameStart/ImageLabelGameGO").gameObject;
		 this.m_ImageLabelGameTap = this.gameObject.transform.FindChild("GameStart/ImageLabelGameTap").gameObject;
		 this.m_ImageLabelGameDescriptionTap = this.gameObject.transform.FindChild("GameStart/ImageLabelGameDescriptionTap").gameObject;
		 // The ranking, combo, tap icon, fever and target labels live under the Game child.
		 this.m_ImageLabelGameSRank = this.gameObject.transform.FindChild("Game/ImageLabelGameSRank").gameObject;
		 this.m_ImageLabelGameARank = this.gameObject.transform.FindChild("Game/ImageLabelGameARank").gameObject;
		 this.m_ImageLabelGameBRank = this.gameObject.transform.FindChild("Game/ImageLabelGameBRank").gameObject;
		 this.m_ImageLabelGameCRank = this.gameObject.transform.FindChild("Game/ImageLabelGameCRank").gameObject;
		 this.m_ImageLabelGameCombo = this.gameObject.transform.FindChild("Game/ImageLabelGameCombo").gameObject;
		 this.m_ImageLabelGameTapIconFlick = this.gameObject.transform.FindChild("Game/ImageLabelGameTapIconFlick").gameObject;
		 this.m_ImageLabelGameTapIconTap = this.gameObject.transform.FindChild("Game/ImageLabelGameTapIconTap").gameObject;
		 this.m_ImageLabelGameFever = this.gameObject.transform.FindChild("Game/ImageLabelGameFever").gameObject;
		 this.m_ImageLabelGameTarget = this.gameObject.transform.FindChild("Game/ImageLabelGameTarget").gameObject;
		 // The skip and thank-you labels live under the GameFinish child.
		 this.m_ImageLabelGameTapSkip = this.gameObject.transform.FindChild("GameFinish/ImageLabelGameTapSkip").gameObject;
		 this.m_ImageLabelGameThankyou = this.gameObject.transform.FindChild("GameFinish/ImageLabelGameThankyou").gameObject;
		 // These last three are direct children of this object, not of a group.
		 this.m_ButtonGamePause = this.gameObject.transform.FindChild("ButtonGamePause").gameObject;
		 this.m_ImageLabelGameMeter = this.gameObject.transform.FindChild("ImageLabelGameMeter").gameObject;
		 this.m_ImageLabelGameSpeed = this.gameObject.transform.FindChild("ImageLabelGameSpeed").gameObject;

 	 	// The atlas is treated as a square of side TEXTURE_GUI_SIZE; makeSpriteRect receives this
 	 	// size with every pixel rectangle below.
 	 	Vector2 spriteSheetSize = new Vector2(Common.TEXTURE_GUI_SIZE, Common.TEXTURE_GUI_SIZE);
 		 // Rect arguments are x, y, width and height in atlas pixels, and a pivot of Vector2.zero
 		 // puts the sprite's pivot at its bottom-left corner. A new Sprite object is created on
 		 // every Awake.
 		 this.m_ImageLabelGameKeepATap.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect(   0f, 477f,  595f,   53f)), Vector2.zero);
		 // The countdown digits and GO share the band y 333, height 144, laid side by side; the 3
		 // covers x 0 to 100, and the 2 starts at x 100.
		 this.m_ImageLabelGame3.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect(   0f, 333f,  100f,  144f)), Vector2.zero);
		 this.m_ImageLabelGame2.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect( 100f, 333f,  105f,  144f)), Vector2.zero);
		 this.m_ImageLabelGame1.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect( 204f, 333f,   99f,  144f)), Vector2.zero);
		 this.m_ImageLabelGameGO.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect( 302f, 333f,  254f,  144f)), Vector2.zero);
		 // The tap label and its description sit in one column at x 555, with the description
		 // starting at y 410, below the tap label's 78-pixel height.
		 this.m_ImageLabelGameTap.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect( 555f, 333f,  227f,   78f)), Vector2.zero);
		 this.m_ImageLabelGameDescriptionTap.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect( 555f, 410f,  450f,   37f)), Vector2.zero);
		 // The four rank labels sit in one column at x 506, stacked downward at y 802, 851, 904
		 // and 954.
		 this.m_ImageLabelGameSRank.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect( 506f, 802f,  488f,   49f)), Vector2.zero);
		 this.m_ImageLabelGameARank.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect( 506f, 851f,  467f,   51f)), Vector2.zero);
		 this.m_ImageLabelGameBRank.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect( 506f, 904f,  467f,   49f)), Vector2.zero);
		 this.m_ImageLabelGameCRank.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect( 506f, 954f,  467f,   51f)), Vector2.zero);
		 this.m_ImageLabelGameCombo.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect( 478f, 597f,  159f,   47f)), Vector2.zero);
		 // The flick and tap icons are 250 by 250 tiles side by side on the y 655 row, at x 0 and
		 // x 250.
		 this.m_ImageLabelGameTapIconFlick.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect(   0f, 655f,  250f,  250f)), Vector2.zero);
		 this.m_ImageLabelGameTapIconTap.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect( 250f, 655f,  250f,  250f)), Vector2.zero);
		 this.m_ImageLabelGameFever.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect(   0f, 907f,  344f,  104f)), Vector2.zero);
		 this.m_ImageLabelGameTapSkip.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect( 689f, 248f,  184f,   40f)), Vector2.zero);
		 this.m_ImageLabelGameThankyou.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect(   0f, 598f,  472f,   56f)), Vector2.zero);
		 // The pause button is a square 96-pixel tile.
		 this.m_ButtonGamePause.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect( 787f, 447f,   96f,   96f)), Vector2.zero);
		 // The meter and speed labels share the y 542 row, with the speed label to the right at x
		 // 832.
		 this.m_ImageLabelGameMeter.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect( 209f, 542f,  620f,   49f)), Vector2.zero);
		 this.m_ImageLabelGameSpeed.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect( 832f, 542f,   94f,   35f)), Vector2.zero);
		 // This is the same rectangle as the tap icon at x 250, y 655, so the target label shows
		 // the same image as m_ImageLabelGameTapIconTap.
		 this.m_ImageLabelGameTarget.GetComponent<Image>().sprite = Sprite.Create(Common.Instance.guiTex, GARNETORCommon.makeSpriteRect(spriteSheetSize, new Rect( 250f, 655f,  250f,  250f)), Vector2.zero);
	
	}
	
	/// <summary>
	/// Children found by path in Awake; they are used only there, to receive their sprites.
	/// </summary>
	private GameObject m_ImageLabelGameKeepATap;
	private GameObject m_ImageLabelGame3;
	private GameObject m_ImageLabelGame2;
	private GameObject m_ImageLabelGame1;
	private GameObject m_ImageLabelGameGO;
	private GameObject m_ImageLabelGameTap;
	private GameObject m_ImageLabelGameDescriptionTap;
	private GameObject m_ImageLabelGameSRank;
	private GameObject m_ImageLabelGameARank;
	private GameObject m_ImageLabelGameBRank;
	private GameObject m_ImageLabelGameCRank;
	private GameObject m_ImageLabelGameCombo;
	private GameObject m_ImageLabelGameTapIconFlick;
	private GameObject m_ImageLabelGameTapIconTap;
	private GameObject m_ImageLabelGameFever;
	private GameObject m_ImageLabelGameTapIconHitEffect;
	private GameObject m_ImageLabelGameTapSkip;
	private GameObject m_ImageLabelGameThankyou;
	private GameObject m_ButtonGamePause;
	private GameObject m_ImageLabelGameMeter;
	private GameObject m_ImageLabelGameSpeed;
	private GameObject m_ImageLabelGameTarget;

}
