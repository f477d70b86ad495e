/*
 * Holds the title screen for SojournTime seconds after the splash screen ends, then activates a
 * panel, fades it white and sets the base class's m_bFinished flag once that fade is done. A
 * hidden button plays a sound when tapped, and destroy removes the bound objects and this one.
 */
using UnityEngine;

public class TitleController : GARNETORBaseController 
{
	public float SojournTime;
	private StructFaderButton m_PanelBG;
	private StructFaderButton m_ImageLogo;
	private StructFaderButton m_ButtonChichimo;
	private StructFaderButton m_PanelFade;
	private bool m_bFadeStart;
	/// <summary>
	/// Zero means not yet started; it is filled from GARNETORTimer once the splash screen is gone.
	/// </summary>
	private double m_nStartTime;

	protected static TitleController instance;
	public static TitleController Instance {
		get {
			// インスタンス取得
			if (instance == null) {
				instance = (TitleController)FindObjectOfType (typeof(TitleController));
				
				if (instance == null) {
					Debug.LogError ("TitleController Instance Error");
				}
			}
			return instance;
		}
	}
	// Use this for initialization
	void Awake() {
		initImageLabel(gameObject, ref m_PanelBG, "PanelBG");
		initImageLabel(gameObject, ref m_ImageLogo, "ImageLogo");
		initImageLabel(gameObject, ref m_PanelFade, "PanelFade");
		initButton(gameObject, ref m_ButtonChichimo, "ButtonChichimoHidden");

		// The fade panel stays inactive until the hold time ends.
		m_PanelFade.obj.SetActive(false);
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if (m_nStartTime == 0 && !Application.isShowingSplashScreen) {
			m_nStartTime = GARNETORTimer.Instance.sec;
		}

		// Example: with a start of 5.0 and a SojournTime of 2, the fade begins on the first frame
		// where sec reaches 7.0, and m_bFadeStart keeps it from starting again.
		if (m_nStartTime > 0 && !m_bFadeStart && GARNETORTimer.Instance.sec - m_nStartTime >= SojournTime) {
			m_bFadeStart = true;
			m_PanelFade.obj.SetActive(true);
			m_PanelFade.animator.SetTrigger("StartFadeOutWhite");
			Debug.Log ("TitleController::update Fade Start");
		}

		// m_bFinished is set again on every frame after the fader reports it has finished.
		if (m_bFadeStart && m_PanelFade.scriptFader.isFinished()) {
			m_bFinished = true;
			Debug.Log ("TitleController::update Fade Finished");
		}

		if (m_ButtonChichimo.scriptButton.pushed) {
			m_ButtonChichimo.scriptButton.pushed = false;
			GARNETORSoundManager.Instance.PlaySE(Common.SE_TITLE_CHEE);
		}
	}

	public void destroy() {
		Destroy(m_PanelBG.obj);
		Destroy(m_ImageLogo.obj);
		Destroy(m_ButtonChichimo.obj);
		Destroy(m_PanelFade.obj);
		Destroy(this.gameObject);
	}
}
