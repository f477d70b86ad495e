/*
 * Runs the character-select menu on top of GARNETORBaseController. Awake finds the buttons, texts
 * and image labels through the base helpers, hides the three character buttons, caches the
 * camera's depth-of-field effect and writes the high score. Each Update takes the base class's
 * button fade progress and applies it to the unlocked buttons and both texts. Once hidden with no
 * fade running, the menu deactivates itself. While showing, it polls the buttons' pushed flags; a
 * press plays a sound, picks the character on ORDGameController and switches MainManager to the
 * GAME state.
 */
using UnityEngine;

using UnityStandardAssets.ImageEffects;

public class ORDMenuController : GARNETORBaseController
{
	/// <summary>
	/// Must be set in the inspector; Awake reads its DepthOfFieldDeprecated component, and show and
	/// hide toggle it.
	/// </summary>
	public Camera	m_MainCamera;

	private StructFaderButton	m_ButtonUnityChan;
	private StructFaderButton	m_ButtonChichimo;
	private StructFaderButton	m_ButtonImagawasan;
	private StructFaderButton	m_TextScore;
	private StructFaderButton	m_TextTitle;

	private StructFaderButton	m_ImageLabelHighestMileage;
	private StructFaderButton	m_ImageLabelTitle;
	private StructFaderButton	m_ImageLabelLogo;
	private StructFaderButton	m_ImageLabelDefecate;

	//Cameraのscript
	private DepthOfFieldDeprecated scriptDepthOfField;

	


	void Awake ()
	{
		initButton(   this.gameObject, ref m_ButtonUnityChan, "ButtonUnityChan");
		initButton(   this.gameObject, ref m_ButtonChichimo, "ButtonChichimo");
		initButton(   this.gameObject, ref m_ButtonImagawasan, "ButtonImagawasan");
		// The buttons start hidden, and show re-enables only the ones whose character is marked as
		// obtained in SaveDataManager.
		m_ButtonChichimo.obj.SetActive(false);
		m_ButtonUnityChan.obj.SetActive(false);
		m_ButtonImagawasan.obj.SetActive(false);

		initText(   this.gameObject, ref m_TextScore, "TextScore");
		initText(   this.gameObject, ref m_TextTitle, "TextTitle");

		initImageLabel( this.gameObject, ref m_ImageLabelHighestMileage, "ImageLabelHighestMileage");
		initImageLabel( this.gameObject, ref m_ImageLabelTitle, "ImageLabelTitle");
		initImageLabel( this.gameObject, ref m_ImageLabelDefecate, "ImageLabelDefecate");
		initImageLabel( this.gameObject, ref m_ImageLabelLogo, "ImageLabelLogo");

		scriptDepthOfField = m_MainCamera.GetComponent<DepthOfFieldDeprecated>();

		this.updateHighScore();

		// The showing flag is raised here without calling show, so tap polling and the camera
		// update run from the first frame.
		m_bShowing = true;

	
	}
	
	void Start ()
	{
	
	}
	
	void Update ()
	{
		// Only a result of zero or more is applied below; a negative value skips the fade step.
		float buttonsAlpha = this._changeButtonsAlphaAndScale();

		//-----button fading-----
		if (buttonsAlpha >= 0f) {

			// Buttons for characters not yet obtained are left untouched, matching show, which
			// never activates them.
			if (SaveDataManager.Instance.gotAChichimo) {
				changeButtonAlpha(m_ButtonChichimo, buttonsAlpha);
			}
			if (SaveDataManager.Instance.gotAUnityChan) {
				changeButtonAlpha(m_ButtonUnityChan, buttonsAlpha);
			}
			if (SaveDataManager.Instance.gotAImagawasan) {
				changeButtonAlpha(m_ButtonImagawasan, buttonsAlpha);
			}

			changeTextAlpha(m_TextScore, buttonsAlpha);
			changeTextAlpha(m_TextTitle, buttonsAlpha);
		}

		//-----終わり-----
		if (!m_bShowing) {
			// Deactivation waits until both fade flags are clear, so a running fade-out finishes
			// before the menu disappears.
			if (!m_bStartFadeInForButtons && !m_bStartFadeOutForButtons) {
				this.gameObject.SetActive(false);
			}
			return;
		}
		
		
		// Taps are polled only while showing, after the hidden case has already returned.
		this._checkTapButtons();

		//-----RenderTextureのカメラ位置を戻しちゃう-----
		ORDGameController.Instance.setMenuCamera();
		
	}
	
	public void init()
	{
		base.init();
	}
	
	public void show()
	{
		base.show();

		
		m_ImageLabelHighestMileage.scriptFader.reset();
		// Each label's fader is reset before its animator trigger fires, so the animation starts
		// from the reset state; hide mirrors this with StartFadeInImage.
		m_ImageLabelHighestMileage.animator.SetTrigger( "StartFadeOutImage");
		m_ImageLabelTitle.scriptFader.reset();
		m_ImageLabelTitle.animator.SetTrigger( "StartFadeOutImage");
		m_ImageLabelDefecate.scriptFader.reset();
		m_ImageLabelDefecate.animator.SetTrigger( "StartFadeOutImage");
		m_ImageLabelLogo.scriptFader.reset();
		m_ImageLabelLogo.animator.SetTrigger( "StartFadeOutImage");

		// Stale pushed flags are cleared on show, so a press left over from before the menu was
		// hidden cannot start a game at once.
		m_ButtonUnityChan.scriptButton.pushed = false;
		m_ButtonChichimo.scriptButton.pushed = false;
		m_ButtonImagawasan.scriptButton.pushed = false;
		if (SaveDataManager.Instance.gotAChichimo) {
			m_ButtonChichimo.obj.SetActive(true);
		}
		if (SaveDataManager.Instance.gotAUnityChan) {
			m_ButtonUnityChan.obj.SetActive(true);
		}
		if (SaveDataManager.Instance.gotAImagawasan) {
			m_ButtonImagawasan.obj.SetActive(true);
		}
		
		this.updateHighScore();
		
		// The depth-of-field effect is enabled only while the menu is shown, and hide turns it
		// off.
		scriptDepthOfField.enabled = true;
		
		
	}
	
	public void hide()
	{
		base.hide();
		
		scriptDepthOfField.enabled = false;
		
		m_ButtonChichimo.obj.SetActive(false);
		m_ButtonUnityChan.obj.SetActive(false);
		m_ButtonImagawasan.obj.SetActive(false);
		
		m_ImageLabelHighestMileage.scriptFader.reset();
		m_ImageLabelHighestMileage.animator.SetTrigger( "StartFadeInImage");
		m_ImageLabelTitle.scriptFader.reset();
		m_ImageLabelTitle.animator.SetTrigger( "StartFadeInImage");
		m_ImageLabelDefecate.scriptFader.reset();
		m_ImageLabelDefecate.animator.SetTrigger( "StartFadeInImage");
		m_ImageLabelLogo.scriptFader.reset();
		m_ImageLabelLogo.animator.SetTrigger( "StartFadeInImage");
		
	}

	public void updateHighScore()
	{
		//-----記録-----
		m_TextScore.text.text = string.Format( "{0}m", SaveDataManager.Instance.highScore);

		//-----称号-----
		m_TextTitle.text.text = Common.Instance.makeTitle(SaveDataManager.Instance.class1(), SaveDataManager.Instance.class2());
	
	}

	//-----ボタンタッチ判定-----
	private void _checkTapButtons()
	{
		if (m_bShowing) {
			
			//-----UnityChan-----
			if (m_ButtonUnityChan.scriptButton.pushed) {
				// The flag is cleared before the state change, so a single press is handled
				// exactly once.
				m_ButtonUnityChan.scriptButton.pushed = false;
				
				GARNETORSoundManager.Instance.PlaySE( (int)KIND_OF_SE.BUTTON_TAP_2);
				ORDGameController.Instance.changeCharacter( ORDGameController.KIND_OF_CAST.UNITY_CHAN);
				MainManager.Instance.changeState( MainManager.STATE.GAME );
				
			}
			
			//-----ちびちび王-----
			if (m_ButtonChichimo.scriptButton.pushed) {
				m_ButtonChichimo.scriptButton.pushed = false;
				
				GARNETORSoundManager.Instance.PlaySE( (int)KIND_OF_SE.BUTTON_TAP_1);
				ORDGameController.Instance.changeCharacter( ORDGameController.KIND_OF_CAST.CHICHIMO);
				MainManager.Instance.changeState( MainManager.STATE.GAME );
					
				
			}

			//-----イマガワさん-----
			if (m_ButtonImagawasan.scriptButton.pushed) {
				m_ButtonImagawasan.scriptButton.pushed = false;
				
				GARNETORSoundManager.Instance.PlaySE( (int)KIND_OF_SE.BUTTON_TAP_3);
				ORDGameController.Instance.changeCharacter( ORDGameController.KIND_OF_CAST.IMAGAWASAN);
				MainManager.Instance.changeState( MainManager.STATE.GAME );
				
			}
		}
	}

	/// <summary>
	/// Filled lazily by Instance.
	/// </summary>
	protected static ORDMenuController instance;

	/// <summary>
	/// Searches the scene with FindObjectOfType on first use. If nothing is found, it logs an error
	/// and returns null, and it searches again on each later access until an instance exists.
	/// </summary>
	public static ORDMenuController Instance {
		get {
			if (instance == null) {
				instance = (ORDMenuController)FindObjectOfType (typeof(ORDMenuController));
				if (instance == null) {
					Debug.LogError ("ORDMenuController Instance Error");
				}
			}

			return instance;
		}
	}

}
