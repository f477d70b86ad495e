/*
 * Runs the main menu on top of GARNETORBaseController's fade and button handling. Update applies
 * the shared button alpha, hides the white fade panel once its fade after the title screen ends,
 * handles a button press while the menu is showing, and deactivates the menu object once it is
 * hidden and no fade is running. show and hide also drive the menu BGM and the ad banner.
 */
using UnityEngine;

public class MenuController : GARNETORBaseController {
	
	private StructFaderButton m_ButtonStart;
	private StructFaderButton m_ButtonRank;
	private StructFaderButton m_ButtonHelp;
	private StructFaderButton m_ButtonApps;
	private StructFaderButton m_PanelFade;
	
	private AppCCloud appCCloud;
	
	
	protected static MenuController instance ;
	public static MenuController Instance {
		get {
			if (instance == null) {
				instance = (MenuController)FindObjectOfType(typeof(MenuController));
				if (instance == null) {
					Debug.LogError("MenuController Instance Error");
				}
			}
			return instance;
		}
	}
	
	void Awake() 
	{
		initButton(gameObject,ref m_ButtonStart,"ButtonStart");
		initButton(gameObject,ref m_ButtonRank,"ButtonRank");
		initButton(gameObject,ref m_ButtonHelp,"ButtonHelp");
		initButton(gameObject,ref m_ButtonApps,"ButtonApps");	
		initImageLabel(gameObject,ref m_PanelFade,"PanelFade");	

		// The menu starts already marked as showing, behind the idle white panel.
		m_PanelFade.animator.SetTrigger("StartFadeIdleWhite");
		m_bShowing = true;
	}
	
	void Start ()
	{
	} 
	
	void Update () {
		float alpha = _changeButtonsAlphaAndScale ();

		// A negative value means this frame brings no alpha change.
		if (alpha >= 0) {
			changeButtonAlpha(m_ButtonStart ,alpha);
			changeButtonAlpha(m_ButtonRank ,alpha);
			changeButtonAlpha(m_ButtonHelp ,alpha);
			changeButtonAlpha(m_ButtonApps ,alpha);
		}

		if (MainManager.Instance.lastState == MainManager.STATE.TITLE)
		{
			if (m_PanelFade.scriptFader.isFinished()) 
			{
				// This runs only after the title state, and it hides the panel once its fader
				// reports that it has finished.
				m_PanelFade.obj.SetActive(false);
			}
		}

		if (m_bShowing) {
			_checkTapButtons();
		}else {

			if (!m_bStartFadeInForButtons && !m_bStartFadeOutForButtons) {
				// Deactivating the object stops its Update too. Something outside must activate it
				// again before show can take effect.
				this.gameObject.SetActive(false);
			}
		}
	}
	
	public void init(){
		base.init ();
	}

	public void show(){
		GARNETORSoundManager.Instance.PlayBGM(Common.BGM_MENU);

		// Coming from the title, the white panel fades in instead of the base show. The pushed
		// flags aren't cleared on that path.
		if (MainManager.Instance.lastState == MainManager.STATE.TITLE) {
			m_PanelFade.animator.SetTrigger("StartFadeInWhite");
		}else {
			base.show();

			// Clears presses left over from earlier so that they don't fire as soon as the menu
			// reappears.
			m_ButtonStart.scriptButton.pushed = false;
			m_ButtonRank.scriptButton.pushed = false;
			m_ButtonHelp.scriptButton.pushed = false;
			m_ButtonApps.scriptButton.pushed = false;
		}
		MNZADManager.Instance.showBanner();
	}
	
	public void hide(){
		MNZADManager.Instance.hideBanner();
		base.hide();
		GARNETORSoundManager.Instance.StopBGM();
	}

	private void _checkTapButtons(){
		if (m_bShowing) {
			// The else-if chain handles at most one button per frame. Each flag is cleared before
			// it is acted on, so a press is handled once.
			if (m_ButtonStart.scriptButton.pushed) {
				m_ButtonStart.scriptButton.pushed = false;
				GARNETORSoundManager.Instance.PlaySE(Common.SE_START_ORE);
				// Start always selects the ORE cast before switching to the GAME state.
				ORDGameController.Instance.changeCharacter(ORDGameController.KIND_OF_CAST.ORE);
				MainManager.Instance.changeState(MainManager.STATE.GAME);
			}
			else if (m_ButtonRank.scriptButton.pushed) {
				m_ButtonRank.scriptButton.pushed = false;
				GARNETORSoundManager.Instance.PlaySE(Common.SE_PUSH_BUTTON);
				MNZADManager.Instance.showGamers();
			}
			else if (m_ButtonHelp.scriptButton.pushed) {
				m_ButtonHelp.scriptButton.pushed = false;
				GARNETORSoundManager.Instance.PlaySE(Common.SE_PUSH_BUTTON);
				HelpController.Instance.show();
			}
			else if (m_ButtonApps.scriptButton.pushed) {
				m_ButtonApps.scriptButton.pushed = false;
				GARNETORSoundManager.Instance.PlaySE(Common.SE_PUSH_BUTTON);
				WebViewController.Instance.show("http://apps.example/moreApps/index.php");
			}
		}
	}
}
