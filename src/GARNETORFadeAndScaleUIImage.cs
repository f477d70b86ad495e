using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows its label or text, then fades its alpha and scales it (and moves it) over a time on the
/// wall clock, and raises Finished at the end, hiding it when asked.
/// </summary>
public class GARNETORFadeAndScaleUIImage : MonoBehaviour {
	private Graphic m_Graphic;
	private bool m_bStarted;
	private bool m_bFinished;
	private bool m_bMove;
	private bool m_bHideWhenFinished;
	private double m_nStartTime;
	private float m_nTime;
	private float m_nStartAlpha;
	private float m_nEndAlpha;
	private float m_nStartScale;
	private float m_nEndScale;
	private Vector3 m_StartPos;
	private Vector3 m_EndPos;

	public bool Finished {
		get { return m_bFinished; }
		set { m_bFinished = value; }
	}

	void Awake() {
		m_Graphic = GetComponent<Graphic>();
	}

	void Update() {
		if (!m_bStarted) {
			return;
		}
		float rate = 1.0f;
		if (m_nTime > 0.0f) {
			rate = (float)((GARNETORTimer.Instance.sec - m_nStartTime) / m_nTime);
		}
		if (rate >= 1.0f) {
			rate = 1.0f;
			m_bStarted = false;
			m_bFinished = true;
		}
		_apply(rate);
		if (m_bFinished && m_bHideWhenFinished) {
			gameObject.SetActive(false);
		}
	}

	public void start(float time, float startAlpha, float endAlpha, float startScale, float endScale, bool hideWhenFinished) {
		// Showing first wakes a label that has never been shown.
		gameObject.SetActive(true);
		m_nTime = time;
		m_nStartAlpha = startAlpha;
		m_nEndAlpha = endAlpha;
		m_nStartScale = startScale;
		m_nEndScale = endScale;
		m_bHideWhenFinished = hideWhenFinished;
		m_bMove = false;
		m_bStarted = true;
		m_bFinished = false;
		m_nStartTime = GARNETORTimer.Instance.sec;
		_apply(0.0f);
	}

	public void start(float time, float startAlpha, float endAlpha, float startScale, float endScale, Vector3 startPos, Vector3 endPos, bool hideWhenFinished) {
		m_StartPos = startPos;
		m_EndPos = endPos;
		start(time, startAlpha, endAlpha, startScale, endScale, hideWhenFinished);
		m_bMove = true;
		_apply(0.0f);
	}

	private void _apply(float rate) {
		Color c = m_Graphic.color;
		m_Graphic.color = new Color(c.r, c.g, c.b, m_nStartAlpha + (m_nEndAlpha - m_nStartAlpha) * rate);
		float scale = m_nStartScale + (m_nEndScale - m_nStartScale) * rate;
		transform.localScale = new Vector3(scale, scale, scale);
		if (m_bMove) {
			transform.localPosition = m_StartPos + (m_EndPos - m_StartPos) * rate;
		}
	}
}
