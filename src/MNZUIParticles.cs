/*
 * Plays a one-shot fade-and-scale effect on a UI Image. Play (or show) raises a start flag, and
 * each Update asks _changeAlphaAndScale for a 0–1 progress value measured on the shared
 * GARNETORTimer clock. The image alpha is then set to one minus that progress, and the scale is
 * interpolated from the start value to the end value. When the elapsed time passes FADE_TIME, the
 * flag clears and the object is set active or inactive as Play requested. Awake caches the Image
 * and RectTransform, so it must run before any colour or scale call.
 */
using UnityEngine;

public class MNZUIParticles : MonoBehaviour
{

	public UnityEngine.UI.Image image;

	public RectTransform rectTransform;

	// Use this for initialization
	void Awake()
	{
		this.image = this.GetComponent<UnityEngine.UI.Image>();
		this.rectTransform = this.GetComponent<RectTransform>();
	}

	// Update is called once per frame
	void Update()
	{
		if (m_bStartFadeIn)
		{
			// This branch runs only while the flag is set, so the -1 "not running" result never
			// reaches the maths below. Progress starts at 0 on the first frame and reaches 1 on
			// the finishing frame.
			float alpha = this._changeAlphaAndScale();

			this.changeAlpha(1f - alpha);

			// Linear interpolation: with start 1, end 2 and progress 0.5, the scale is 1 + (2 - 1)
			// * 0.5 = 1.5, while alpha is 0.5.
			float scale = m_nStartScale + (m_nEndScale - m_nStartScale) * alpha;
			this.changeScale(scale);
		}
	}

	//-----変更不可のパブリック変数----
	public bool Finished { get { return m_bFinished; } }
	public bool Showing { get { return m_bShowing; } }

	//-----変更可能のパブリック変数----
	public float FADE_TIME = 0.1f;

	//-----非公開変数----
	private bool  m_bFinished = false;
	private float m_nStartScale = 1;
	private float m_nEndScale = 1;
	private bool m_bShowing = false;
	private bool m_bStartFadeIn = false;
	/// <summary>
	/// Zero acts as the "start time not yet taken" marker; init, hide and the finishing frame all
	/// put it back to 0 so the next fade restarts its clock.
	/// </summary>
	private double m_nFadeStartTime = 0;
	/// <summary>
	/// The active state applied to the GameObject when a fade finishes, taken from Play's last
	/// argument.
	/// </summary>
	private bool  m_bActive = false;

	public void init()
	{
		m_bShowing = false;
		m_bStartFadeIn = false;
		m_nFadeStartTime = 0;
		this.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Unlike Play, this does not reset alpha or scale, so it reuses the scales and finish state
	/// left by the last Play.
	/// </summary>
	public void show(){
		this.gameObject.SetActive(true);
		m_bStartFadeIn = true;
		m_bShowing = true;
	}

	/// <summary>
	/// Stops the fade without deactivating the object, leaving the alpha and scale from the last
	/// frame in place.
	/// </summary>
	public void hide(){
		m_bShowing = false;
		m_bStartFadeIn = false;
		m_nFadeStartTime = 0;
	}

	/// <summary>
	/// Alpha and start scale are applied at once, so the frame before the first Update already
	/// shows the effect fully opaque at its start size.
	/// </summary>
	public void Play(float startScale, float endScale, bool finishedActive)
	{
		m_nStartScale = startScale;
		m_nEndScale = endScale;
		m_bActive = finishedActive;


		this.changeAlpha(1f);
		this.changeScale(m_nStartScale);
		this.gameObject.SetActive(true);

		m_bStartFadeIn = true;
		m_bShowing = true;
	}

	public void changeAlpha(float alpha)
	{
		if (alpha < 0f) alpha = 0f;
		if (alpha > 1f) alpha = 1f;

		Color col = this.image.color;
		this.image.color = new Color(col.r, col.g, col.b, alpha);
	}

	public void changeColor(float r, float g, float b, float a)
	{
		if (r < 0f) r = 0f;
		if (r > 1f) r = 1f;

		if (g < 0f) g = 0f;
		if (g > 1f) g = 1f;

		if (b < 0f) b = 0f;
		if (b > 1f) b = 1f;

		if (a < 0f) a = 0f;
		if (a > 1f) a = 1f;

		this.image.color = new Color(r, g, b, a);
	}


	public void changeScale(float scale)
	{
		this.rectTransform.localScale = new Vector3(scale, scale, scale);
	}

	private float _changeAlphaAndScale()
	{

		float alpha = 1f;

		//-----フェードイン-----
		if (m_bStartFadeIn)
		{
			if (m_nFadeStartTime == 0) {
				// The clock is read on the first frame the fade is processed, not when Play is
				// called.
				m_nFadeStartTime = GARNETORTimer.Instance.sec;
			}

			// With FADE_TIME 0.1, at 0.05 s elapsed progress is 0.5; once elapsed time exceeds
			// 0.1, this branch returns 1 and the object takes the state given to Play.
			if ((GARNETORTimer.Instance.sec - m_nFadeStartTime) > FADE_TIME) {
				m_nFadeStartTime = 0;
				m_bStartFadeIn = false;
				alpha =  1f;
				this.gameObject.SetActive(m_bActive);
			}
			else {
				alpha = (float)((GARNETORTimer.Instance.sec - m_nFadeStartTime) / FADE_TIME);
			}

		}
		else {
			return -1;
		}

		if (alpha > 1f) alpha = 1f;
		if (alpha < 0f) alpha = 0f;

		return alpha;
	}

	
}
