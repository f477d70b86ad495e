/*
 * Runs the result screen. It is marked as showing from Awake, and show fades in the backdrop and
 * two labels through animator triggers, then shows a banner ad and an interstitial ad, the
 * interstitial only when more than 90 seconds of scaled time have passed since the last one.
 * Update follows the pause overlay's pattern: apply the base class's button fade value, deactivate
 * once hidden and no button fade is running, and otherwise poll the taps. Retry and menu request
 * MainManager states, rank calls MNZADManager.showGamers, and share and review schedule saved
 * rewards.
 */
using UnityEngine;

public class ResultController : GARNETORBaseController
{
	private StructFaderButton m_ButtonRetry;
	private StructFaderButton m_ButtonRank;
	private StructFaderButton m_ButtonMenu;
	private StructFaderButton m_ButtonFacebook;
	private StructFaderButton m_ButtonTwitter;
	private StructFaderButton m_ButtonLine;
	private StructFaderButton m_ButtonReview;
	private StructFaderButton m_LabelSNS;
	private StructFaderButton m_LabelReview;
	private StructFaderButton m_PanelFade;

	/// <summary>
	/// Holds the Time.time of the last interstitial. Starting at -60 makes the first one eligible
	/// once Time.time passes 30, because 30 - (-60) = 90 is the gap that must be exceeded.
	/// </summary>
	private float m_nIntersticialADShowTime = -60.0f;
	
	protected static ResultController instance;
	public static ResultController Instance {
		get {
			// インスタンス取得
			if (instance == null) {
				// As with the other controllers, FindObjectOfType sees only active objects.
				instance = (ResultController)FindObjectOfType (typeof(ResultController));
				
				if (instance == null) {
					Debug.LogError ("ResultController Instance Error");
				}
			}
			return instance;
		}
	}
	// Use this for initialization
	void Awake () {
		// The button and label names match ResultSpriteSetter's lookups; PanelResultBG is bound
		// here only.
		initImageLabel(gameObject, ref m_PanelFade, "PanelResultBG");
		initButton(gameObject, ref m_ButtonRetry, "ButtonResultRetry");
		initButton(gameObject, ref m_ButtonRank, "ButtonResultRank");
		initButton(gameObject, ref m_ButtonMenu, "ButtonResultMenu");
		initButton(gameObject, ref m_ButtonFacebook, "ButtonResultFacebook");
		initButton(gameObject, ref m_ButtonTwitter, "ButtonResultTwitter");
		initButton(gameObject, ref m_ButtonLine, "ButtonResultLine");
		initButton(gameObject, ref m_ButtonReview, "ButtonResultReview");
		initImageLabel(gameObject, ref m_LabelSNS, "ImageLabelResultSNS");
		initImageLabel(gameObject, ref m_LabelReview, "ImageLabelResultReview");
		// Starts in the showing state without calling show, so taps are polled from the first
		// frame the object is active.
		m_bShowing = true;
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// A negative value skips the alpha update this frame, and the same value goes to all seven
		// buttons.
		float fV = _changeButtonsAlphaAndScale();
		if (fV >= 0) {
			changeButtonAlpha(m_ButtonRetry, fV);
			changeButtonAlpha(m_ButtonRank, fV);
			changeButtonAlpha(m_ButtonMenu, fV);
			changeButtonAlpha(m_ButtonFacebook, fV);
			changeButtonAlpha(m_ButtonTwitter, fV);
			changeButtonAlpha(m_ButtonLine, fV);
			changeButtonAlpha(m_ButtonReview, fV);
		}
		
		// Deactivation waits until both button fades are over.
		if (!m_bShowing) {
			if (!m_bStartFadeInForButtons && !m_bStartFadeOutForButtons) {
				gameObject.SetActive(false);
			}
			return;
		}
		
		_checkTapButtons();
	}
	
	/// <summary>
	/// The same seven buttons start transparent before base.init, listed in a different order from
	/// the fields.
	/// </summary>
	public void init() {
		float fAlpha = 0.0f;
		changeButtonAlpha(m_ButtonRetry, fAlpha);
		changeButtonAlpha(m_ButtonMenu, fAlpha);
		changeButtonAlpha(m_ButtonRank, fAlpha);
		changeButtonAlpha(m_ButtonFacebook, fAlpha);
		changeButtonAlpha(m_ButtonTwitter, fAlpha);
		changeButtonAlpha(m_ButtonLine, fAlpha);
		changeButtonAlpha(m_ButtonReview, fAlpha);
		base.init ();
	}
	
	public void show () {
		// Unlike the pause overlay, this does not touch Time.timeScale, so scaled time keeps
		// running while results are shown.
		base.show();

		m_PanelFade.scriptFader.reset();
		m_PanelFade.animator.SetTrigger("StartFadeOutHalfBlack");
		
		m_LabelSNS.scriptFader.reset();
		m_LabelSNS.animator.SetTrigger("StartFadeOutImage");
		
		m_LabelReview.scriptFader.reset();
		m_LabelReview.animator.SetTrigger("StartFadeOutImage");
		
		// Clears the menu flag so that a press made before the screen opened is not acted on.
		m_ButtonMenu.scriptButton.pushed = false;

		MNZADManager.Instance.showBanner();

		// Worked example: if the last interstitial was at Time.time 40, a show at 120 skips it (80
		// is not over 90), and a show at 131 displays it and stores 131.
		if (Time.time - m_nIntersticialADShowTime > 90) {
			MNZADManager.Instance.showIntersticial();
			m_nIntersticialADShowTime = Time.time;
		}
	}

	public void hide () {
		MNZADManager.Instance.hideBanner();
		// Both ad kinds are hidden before the fade-out triggers.
		MNZADManager.Instance.hideIntersticial();
		
		base.hide();

		m_PanelFade.scriptFader.reset();
		m_PanelFade.animator.SetTrigger("StartFadeInHalfBlack");
		
		m_LabelSNS.scriptFader.reset();
		m_LabelSNS.animator.SetTrigger("StartFadeInImage");
		
		m_LabelReview.scriptFader.reset();
		m_LabelReview.animator.SetTrigger("StartFadeInImage");
	}
	
	/// <summary>
	/// Each button is checked on its own, so if retry and menu are pressed in the same frame, both
	/// request a state change and menu's request comes last. None of these branches calls hide.
	/// </summary>
	void _checkTapButtons() {
		if (m_bShowing) {
			if (m_ButtonRetry.scriptButton.pushed) {
				m_ButtonRetry.scriptButton.pushed = false;
				GARNETORSoundManager.Instance.PlaySE(Common.SE_PUSH_BUTTON);
				// Retry here goes through MainManager's GAME state, not through the game
				// controller's retry call that the pause overlay uses.
				MainManager.Instance.changeState(MainManager.STATE.GAME);
			}
			
			if (m_ButtonMenu.scriptButton.pushed) {
				m_ButtonMenu.scriptButton.pushed = false;
				GARNETORSoundManager.Instance.PlaySE(Common.SE_PUSH_BUTTON);
				MainManager.Instance.changeState(MainManager.STATE.MENU);
			}

			if (m_ButtonRank.scriptButton.pushed) {
				m_ButtonRank.scriptButton.pushed = false;
				GARNETORSoundManager.Instance.PlaySE(Common.SE_PUSH_BUTTON);
				MNZADManager.Instance.showGamers();
			}

			if (m_ButtonFacebook.scriptButton.pushed) {
				m_ButtonFacebook.scriptButton.pushed = false;
				GARNETORSoundManager.Instance.PlaySE(Common.SE_PUSH_BUTTON);
				// The share buttons use the same message and image path as the pause overlay but a
				// different link. Scaled time is running here, so the 30-second reward delay
				// counts down while results are shown.
				SocialConnector.Share(Common.Instance.SNS_MESSAGE(), "http://games.example/ore/#dash", _getImagePath());
				if (!SaveDataManager.Instance.gotAUnityChan) {
					Invoke ("_getUnityChan", 30);
				}
				Debug.Log ("push Facebook");
			}
			if (m_ButtonTwitter.scriptButton.pushed) {
				m_ButtonTwitter.scriptButton.pushed = false;
				GARNETORSoundManager.Instance.PlaySE(Common.SE_PUSH_BUTTON);
				SocialConnector.Share(Common.Instance.SNS_MESSAGE(), "http://games.example/ore/#dash", _getImagePath());
				if (!SaveDataManager.Instance.gotAUnityChan) {
					Invoke ("_getUnityChan", 30);
				}
				Debug.Log ("push Facebook");
			}
			if (m_ButtonLine.scriptButton.pushed) {
				m_ButtonLine.scriptButton.pushed = false;
				GARNETORSoundManager.Instance.PlaySE(Common.SE_PUSH_BUTTON);
				SocialConnector.Share(Common.Instance.SNS_MESSAGE(), "http://games.example/ore/#dash", _getImagePath());
				if (!SaveDataManager.Instance.gotAUnityChan) {
					Invoke ("_getUnityChan", 30);
				}
				Debug.Log ("push Facebook");
			}

			if (m_ButtonReview.scriptButton.pushed) {
				m_ButtonReview.scriptButton.pushed = false;
				GARNETORSoundManager.Instance.PlaySE(Common.SE_PUSH_BUTTON);
				// Opens the store address from Common and schedules the saved reward.
				Application.OpenURL(Common.Instance.URL_MARKET());
				if (!SaveDataManager.Instance.gotAChichimo) {
					Invoke ("_getChichimo", 30);
				}
			}
		}
	}

	/// <summary>
	/// Same path as the pause overlay, under persistentDataPath.
	/// </summary>
	private string _getImagePath() {
		string imagePath = Application.persistentDataPath + "/image.png";
		
		return imagePath;
	}
	
	/// <summary>
	/// Checks the flag again because several delayed calls may be queued; the award is saved once.
	/// </summary>
	void _getUnityChan() {
		if (!SaveDataManager.Instance.gotAUnityChan) {
			GARNETORSoundManager.Instance.PlaySE(Common.SE_GET);
			SaveDataManager.Instance.gotAUnityChan = true;
			SaveDataManager.Instance.save();
		}
	}
	
	/// <summary>
	/// Sets and saves the flag on the first call; the call it schedules later does nothing.
	/// </summary>
	void _getChichimo() {
		if (!SaveDataManager.Instance.gotAChichimo) {
			Invoke ("_getChichimo", 30);
			GARNETORSoundManager.Instance.PlaySE(Common.SE_GET);
			SaveDataManager.Instance.gotAChichimo = true;
			SaveDataManager.Instance.save();
		}
	}
}
