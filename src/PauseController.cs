/*
 * Runs the in-game pause overlay. Showing it stops Unity's scaled time, starts fades on a dimmed
 * backdrop and three labels, and shows a banner ad; hiding undoes these steps and restores the
 * time scale last. Each frame, Update applies the button fade value from the base class and
 * deactivates the object once it is hidden and no button fade is running; otherwise it polls the
 * button flags. Close, menu and retry all hide the overlay before acting. The share and review
 * buttons schedule a delayed one-time reward that is saved through SaveDataManager.
 */
using UnityEngine;

public class PauseController : GARNETORBaseController
{
	private StructFaderButton m_LabelPause;
	private StructFaderButton m_ButtonRetry;
	private StructFaderButton m_ButtonMenu;
	private StructFaderButton m_ButtonClose;
	private StructFaderButton m_ButtonFacebook;
	private StructFaderButton m_ButtonTwitter;
	private StructFaderButton m_ButtonLine;
	private StructFaderButton m_ButtonReview;
	private StructFaderButton m_LabelSNS;
	private StructFaderButton m_LabelReview;
	private StructFaderButton m_PanelFade;

	/// <summary>
	/// Cached by Instance: the first read searches the scene, and later reads reuse the object it
	/// found.
	/// </summary>
	protected static PauseController instance;
	public static PauseController Instance {
		get {
			// インスタンス取得
			if (instance == null) {
				// FindObjectOfType returns only active objects, so a first read while the overlay
				// is inactive logs an error and returns null.
				instance = (PauseController)FindObjectOfType (typeof(PauseController));
				
				if (instance == null) {
					Debug.LogError ("PauseController Instance Error");
				}
			}
			return instance;
		}
	}

	// Use this for initialization
	void Awake () {
		// These name strings match the ones PauseSpriteSetter looks up under the same object, so
		// renaming a child means changing both lists.
		initImageLabel(gameObject, ref m_LabelPause, "ImageLabelPause");
		initButton(gameObject, ref m_ButtonRetry, "ButtonPauseRetry");
		initButton(gameObject, ref m_ButtonMenu, "ButtonPauseMenu");
		initButton(gameObject, ref m_ButtonClose, "ButtonPauseClose");
		initButton(gameObject, ref m_ButtonFacebook, "ButtonPauseFacebook");
		initButton(gameObject, ref m_ButtonTwitter, "ButtonPauseTwitter");
		initButton(gameObject, ref m_ButtonLine, "ButtonPauseLine");
		initButton(gameObject, ref m_ButtonReview, "ButtonPauseReview");
		initImageLabel(gameObject, ref m_LabelSNS, "ImageLabelPauseSNS");
		initImageLabel(gameObject, ref m_LabelReview, "ImageLabelPauseReview");
		initImageLabel(gameObject, ref m_PanelFade, "PanelPauseBG");
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// A negative return means no fade step this frame, and button alphas stay as they are. A
		// value of zero or more is applied to all seven buttons alike; the labels fade through
		// their own animators in show and hide.
		float fV = _changeButtonsAlphaAndScale();
		if (fV >= 0) {
			changeButtonAlpha(m_ButtonRetry, fV);
			changeButtonAlpha(m_ButtonMenu, fV);
			changeButtonAlpha(m_ButtonClose, fV);
			changeButtonAlpha(m_ButtonFacebook, fV);
			changeButtonAlpha(m_ButtonTwitter, fV);
			changeButtonAlpha(m_ButtonLine, fV);
			changeButtonAlpha(m_ButtonReview, fV);
		}
		
		// Once hidden, the object stays active until both button fades have ended, so a fade-out
		// can finish before SetActive(false) stops Update from running.
		if (!m_bShowing) {
			if (!m_bStartFadeInForButtons && !m_bStartFadeOutForButtons) {
				gameObject.SetActive(false);
			}
			return;
		}
		
		_checkTapButtons();
	}

	/// <summary>
	/// Makes all seven buttons fully transparent before base.init, so they start out invisible.
	/// </summary>
	public void init() {
		float fAlpha = 0.0f;
		changeButtonAlpha(m_ButtonRetry, fAlpha);
		changeButtonAlpha(m_ButtonMenu, fAlpha);
		changeButtonAlpha(m_ButtonClose, fAlpha);
		changeButtonAlpha(m_ButtonFacebook, fAlpha);
		changeButtonAlpha(m_ButtonTwitter, fAlpha);
		changeButtonAlpha(m_ButtonLine, fAlpha);
		changeButtonAlpha(m_ButtonReview, fAlpha);
		base.init ();
	}

	public void show () {
		// Setting the time scale to zero halts scaled-time gameplay. It is the first step here and
		// is undone only as the last step of hide.
		Time.timeScale = 0.0f;
		
		base.show();

		// Each fader is reset before its animator trigger fires, the same reset-then-trigger order
		// that hide uses with the opposite triggers.
		m_PanelFade.scriptFader.reset();
		m_PanelFade.animator.SetTrigger("StartFadeOutHalfBlack");

		m_LabelPause.scriptFader.reset();
		m_LabelPause.animator.SetTrigger("StartFadeOutImage");

		m_LabelSNS.scriptFader.reset();
		m_LabelSNS.animator.SetTrigger("StartFadeOutImage");

		m_LabelReview.scriptFader.reset();
		m_LabelReview.animator.SetTrigger("StartFadeOutImage");

		// Clears these three flags so that a press registered before the overlay opened does not
		// act as soon as it appears.
		m_ButtonClose.scriptButton.pushed = false;
		m_ButtonMenu.scriptButton.pushed = false;
		m_ButtonRetry.scriptButton.pushed = false;

		MNZADManager.Instance.showBanner();
	}

	public void hide () {
		// The banner goes first here, mirroring show, which shows it last.
		MNZADManager.Instance.hideBanner();

		base.hide();

		m_PanelFade.scriptFader.reset();
		m_PanelFade.animator.SetTrigger("StartFadeInHalfBlack");
		
		m_LabelPause.scriptFader.reset();
		m_LabelPause.animator.SetTrigger("StartFadeInImage");
		
		m_LabelSNS.scriptFader.reset();
		m_LabelSNS.animator.SetTrigger("StartFadeInImage");
		
		m_LabelReview.scriptFader.reset();
		m_LabelReview.animator.SetTrigger("StartFadeInImage");

		GARNETORTap.Instance.reset();

		// Restoring the time scale last means gameplay resumes only after the fade-outs have been
		// triggered and the tap state has been reset.
		Time.timeScale = 1.0f;
	}

	/// <summary>
	/// Close, menu and retry form an else-if chain, so at most one of them acts per frame. Each
	/// clears its flag before acting so that one press triggers its action once. The share and
	/// review checks are separate and can all fire in the same frame.
	/// </summary>
	private void _checkTapButtons () {
		if (m_bShowing) {
			if (m_ButtonClose.scriptButton.pushed) {
				m_ButtonClose.scriptButton.pushed = false;
				GARNETORSoundManager.Instance.PlaySE(Common.SE_PUSH_BUTTON);
				hide();
			}else if (m_ButtonMenu.scriptButton.pushed) {
				m_ButtonMenu.scriptButton.pushed = false;
				GARNETORSoundManager.Instance.PlaySE(Common.SE_PUSH_BUTTON);
				hide();
				// hide runs first, so the time scale is already back to 1 when the menu state is
				// requested.
				MainManager.Instance.changeState(MainManager.STATE.MENU);
			}else if (m_ButtonRetry.scriptButton.pushed) {
				m_ButtonRetry.scriptButton.pushed = false;
				GARNETORSoundManager.Instance.PlaySE(Common.SE_PUSH_BUTTON);
				hide();
				// The retry goes straight to the game controller, after hide has restored the time
				// scale.
				ORDGameController.Instance.retry();
			}
			
			if (m_ButtonFacebook.scriptButton.pushed) {
				m_ButtonFacebook.scriptButton.pushed = false;
				GARNETORSoundManager.Instance.PlaySE(Common.SE_PUSH_BUTTON);
				// All three share buttons post the same message, link and image path; the only
				// difference is which button was pressed.
				SocialConnector.Share(Common.Instance.SNS_MESSAGE(), "http://apps.example/index.php", _getImagePath());
				if (!SaveDataManager.Instance.gotAUnityChan) {
					// Invoke counts scaled time, so while the time scale is 0 this 30-second delay
					// advances only after the overlay is hidden. Repeated presses can queue
					// several calls, and the flag check in _getUnityChan lets only the first one
					// award.
					Invoke ("_getUnityChan", 30);
				}
				Debug.Log ("push Facebook");
			}
			if (m_ButtonTwitter.scriptButton.pushed) {
				m_ButtonTwitter.scriptButton.pushed = false;
				GARNETORSoundManager.Instance.PlaySE(Common.SE_PUSH_BUTTON);
				SocialConnector.Share(Common.Instance.SNS_MESSAGE(), "http://apps.example/index.php", _getImagePath());
				if (!SaveDataManager.Instance.gotAUnityChan) {
					Invoke ("_getUnityChan", 30);
				}
				Debug.Log ("push Facebook");
			}
			if (m_ButtonLine.scriptButton.pushed) {
				m_ButtonLine.scriptButton.pushed = false;
				GARNETORSoundManager.Instance.PlaySE(Common.SE_PUSH_BUTTON);
				SocialConnector.Share(Common.Instance.SNS_MESSAGE(), "http://apps.example/index.php", _getImagePath());
				if (!SaveDataManager.Instance.gotAUnityChan) {
					Invoke ("_getUnityChan", 30);
				}
				Debug.Log ("push Facebook");
			}
			
			if (m_ButtonReview.scriptButton.pushed) {
				m_ButtonReview.scriptButton.pushed = false;
				GARNETORSoundManager.Instance.PlaySE(Common.SE_PUSH_BUTTON);
				// The store address comes from Common; the reward follows the same delayed pattern
				// as sharing.
				Application.OpenURL(Common.Instance.URL_MARKET());
				if (!SaveDataManager.Instance.gotAChichimo) {
					Invoke ("_getChichimo", 30);
				}
			}
		}
	}

	/// <summary>
	/// Only builds a path under persistentDataPath; it does not check that a file exists there.
	/// </summary>
	private string _getImagePath() {
		string imagePath = Application.persistentDataPath + "/image.png";
		
		return imagePath;
	}

	/// <summary>
	/// Runs through Invoke. It checks the flag again because several delayed calls may be queued,
	/// then plays the sound, sets the flag and saves so the award persists.
	/// </summary>
	void _getUnityChan() {
		if (!SaveDataManager.Instance.gotAUnityChan) {
			GARNETORSoundManager.Instance.PlaySE(Common.SE_GET);
			SaveDataManager.Instance.gotAUnityChan = true;
			SaveDataManager.Instance.save();
		}
	}

	/// <summary>
	/// The first call sets the flag and saves. The call it schedules 30 seconds later then finds
	/// the flag set and does nothing.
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
