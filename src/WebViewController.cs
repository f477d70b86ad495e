/*
 * Shows a web page over the game through GARNETORWebviewWrapper and closes it from its own close
 * button: show opens the page, Update turns a press of the button into hide, and hide closes the
 * page before the base hides the screen.
 */
using UnityEngine;

/// <summary>
/// The web page screen: the page shows over the game, leaving the bottom strip for the close button.
/// </summary>
public class WebViewController : GARNETORBaseController {
	private StructFaderButton m_ButtonClose;

	protected static WebViewController instance;
	public static WebViewController Instance {
		get {
			if (instance == null) {
				instance = (WebViewController)FindObjectOfType(typeof(WebViewController));
				if (instance == null) {
					Debug.LogError("WebViewController Instance Error");
				}
			}
			return instance;
		}
	}

	void Awake() {
		initButton(gameObject, ref m_ButtonClose, "ButtonWebViewClose");
	}

	void Update() {
		float alpha = _changeButtonsAlphaAndScale();
		if (alpha >= 0) {
			changeButtonAlpha(m_ButtonClose, alpha);
		}

		// Once the screen is hidden, the object switches itself off only after both button fades
		// have stopped.
		if (!m_bShowing) {
			if (!m_bStartFadeInForButtons && !m_bStartFadeOutForButtons) {
				gameObject.SetActive(false);
			}
			return;
		}

		// The flag is cleared as it is read, so one press closes the screen only once.
		if (m_ButtonClose.scriptButton.pushed) {
			m_ButtonClose.scriptButton.pushed = false;
			GARNETORSoundManager.Instance.PlaySE(Common.SE_PUSH_BUTTON);
			hide();
		}
	}

	public void show(string url) {
		base.show();
		// Clearing the flag here keeps a press left over from earlier from closing the page at
		// once.
		m_ButtonClose.scriptButton.pushed = false;
		GARNETORWebviewWrapper.Instance.show(url);
	}

	public new void hide() {
		GARNETORWebviewWrapper.Instance.hide();
		base.hide();
	}
}
