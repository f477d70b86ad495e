/*
 * Update reads GARNETORTimer seconds and, once elapsed time reaches the duration, snaps the result
 * to the target and sets the finished flag. A caller starts a tween with start and polls getResult
 * and isFinished.
 */
using UnityEngine;

/// <summary>
/// One-value tween timed by GARNETORTimer, so it runs at wall-clock speed regardless of timeScale.
/// </summary>
public class GARNETORTween : MonoBehaviour {

	public enum EASING_TYPE {
		LINEAR,
		IN_QUINT,
		OUT_QUINT,
	}
	private bool m_bStarted 	= false;
	private bool m_bFinished 	= false;
	private float m_nStartPos 	= 0;
	private float m_nTargetPos 	= 0;
	private double m_nStartTime = 0;
	private double m_nTotalTime = 0;
	private EASING_TYPE m_Type = EASING_TYPE.IN_QUINT;
	private float m_nResult = 0;

	void Awake()
	{
		init ();
	}

	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if (m_bStarted) {
			// Elapsed time at or past the total ends the tween, so a zero or negative duration
			// finishes on the first Update.
			if (GARNETORTimer.Instance.sec - m_nStartTime >= m_nTotalTime) {
				m_nResult = m_nTargetPos;
				m_bFinished = true;
				m_bStarted = false;
			}else {
				switch (m_Type) {
				case EASING_TYPE.LINEAR:
					m_nResult = (float)_easeLinear(GARNETORTimer.Instance.sec - m_nStartTime,m_nStartPos, (m_nTargetPos - m_nStartPos),m_nTotalTime);
					break;
				case EASING_TYPE.IN_QUINT:
					m_nResult = (float)_easeInQuint(GARNETORTimer.Instance.sec - m_nStartTime,m_nStartPos, (m_nTargetPos - m_nStartPos),m_nTotalTime);
					break;
				case EASING_TYPE.OUT_QUINT:
					m_nResult = (float)_easeOutQuint(GARNETORTimer.Instance.sec - m_nStartTime,m_nStartPos, (m_nTargetPos - m_nStartPos),m_nTotalTime);
					break;
				}
			}
		}
	}

	/// <summary>
	/// Setting m_nResult to start makes getResult valid before the first Update. Calling this again
	/// restarts the tween from the new values.
	/// </summary>
	public void start(float start,float target,double total,EASING_TYPE type){
		m_Type 			= type;
		m_bStarted 		= true;
		m_bFinished 	= false;
		m_nStartPos 	= start;
		m_nTargetPos 	= target;
		m_nResult  		= start;
		m_nTotalTime 	= total;
		m_nStartTime 	= GARNETORTimer.Instance.sec;
	}
	public void init(){
		m_bStarted 		= false;
		m_bFinished 	= false;
		m_nStartPos 	= 0;
		m_nTargetPos 	= 0;
		m_nStartTime 	= 0;
		m_nTotalTime 	= 0;
		m_nResult   	= 0;
	}
	public bool isStarted(){
		return m_bStarted;
	}
	public bool isFinished(){
		return m_bFinished;
	}
	public float getResult(){
		return m_nResult;
	}
	
	/// <summary>
	/// Easing helpers take t as elapsed, b as start, c as change and d as duration. Example with
	/// 0→100 over 2 s at t=1: linear gives 50.
	/// </summary>
	private double _easeLinear(double t, double b, double c, double d) {
		if (d == 0)return b;
		return c * t / d + b;
	}

	//easeInQuint
	private double _easeInQuint(double t, double b , double c, double d) {
		// Computes c·(t/d)²+b. With the example above, 100·0.25 gives 25.
		if (d == 0)return b;
		double tr = t/d;
		double tax = c * tr;
		tax *= tr;
		tax += b;
		return tax;
	}

	//easeOutQuint
	private double _easeOutQuint(double t, double b , double c, double d) {
		// Computes c·((t/d−1)³+1)+b. With the same example, (-0.5)³+1=0.875, which gives 87.5.
		if (d == 0)return b;
		double tr = t/d;
		tr -= 1;
		double tax = tr*tr;
		tax *= tr;
		tax ++;
		tax *= c;
		tax += b;
		return tax;
	}
}
