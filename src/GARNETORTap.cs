/*
 * Turns the first touch, or the left mouse button when no touch begins, into one gesture at a
 * time. Update feeds checkTap every frame. A press records start time and position, drags move
 * LastPos and NowPos along, and a release records end data and classifies the stroke with
 * _checkTapType and _getAim. Ended stays true only until this component's next Update, which
 * clears the flags so the next press can begin. Times are kept twice: as GARNETORTimer wall-clock
 * seconds, which timeScale doesn't affect, and as Time.time.
 */
using UnityEngine;

public class GARNETORTap : MonoBehaviour {

	public enum TAP_TYPE {
		F_UP,
		F_RIGHT,
		F_DOWN,
		F_LEFT,
		F_UP_RIGHT,
		F_DOWN_RIGHT,
		F_DOWN_LEFT,
		F_UP_LEFT,
		TAP,
	}
	public enum MODE {
		TAP,
		FLICK,
		TAP_AND_FLICK,
	}
		
	/// <summary>
	/// Gesture phase flags. Once a gesture ends, reset clears all three before checkTap looks at
	/// input again.
	/// </summary>
	private bool m_bBegan;
	private bool m_bMoved;
	private bool m_bEnded;
	private Vector2 m_BeganPos = Vector2.zero;
	private Vector2 m_NowPos = Vector2.zero;
	private Vector2 m_LastPos = Vector2.zero;
	private Vector2 m_EndedPos = Vector2.zero;
	private double m_nTapBeganRealTime;
	private double m_nTapEndedRealTime;
	private float m_nTapBeganTime;
	private float m_nTapEndedTime;
	/// <summary>
	/// Result of the last finished gesture. It keeps its value until the next release.
	/// </summary>
	private TAP_TYPE m_LastTapType = TAP_TYPE.TAP;
	/// <summary>
	/// Picks how _checkTapType sorts a stroke. TAP mode falls through both branches there, so every
	/// stroke comes back as TAP.
	/// </summary>
	private MODE m_Mode = MODE.FLICK;
	protected static GARNETORTap instance ;
	public static GARNETORTap Instance {
		get {
			if (instance == null) {
				instance = (GARNETORTap)FindObjectOfType(typeof(GARNETORTap));
				if (instance == null) {
					Debug.LogError("GARNETORTap Instance Error");
				}
			}
			return instance;
		}
	}
	
	
	void Awake() 
	{
		
	}
	
	void Start ()
	{
		
	} 

	// Update is called once per frame
	void Update () {
		// Clearing here, before checkTap runs, leaves Ended readable by other scripts for one
		// frame after a release.
		if (m_bEnded) {
			reset();
		}
		checkTap();
	}
	public bool Began
	{
		get { return m_bBegan;}
	}
	public bool Moved
	{
		get { return m_bMoved;}
	}
	public bool Ended
	{
		get { return m_bEnded;}
	}
	
	public Vector2 BeganPos
	{
		get { return m_BeganPos;}
	}
	public Vector2 EndedPos
	{
		get { return m_EndedPos;}
	}
	public Vector2 NowPos
	{
		get { return m_NowPos;}
	}
	public Vector2 LastPos
	{
		get { return m_LastPos;}
	}

	public double TapBeganRealTime
	{
		get { return m_nTapBeganRealTime;}
	}
	public double TapEndedRealTime
	{
			get { return m_nTapEndedRealTime;}
	}
	public float TapBeganTime
	{
		get { return m_nTapBeganTime;}
	}
	public float TapEndedTime
	{
			get { return m_nTapEndedTime;}
	}
	public TAP_TYPE TapType
	{
		get { return m_LastTapType;}
	}
	public MODE TapMode
	{
		get { return m_Mode;}
		set{	m_Mode = value;}
	}
	
	public void checkTap()
	{
		// A new gesture can start only while none is in progress. A touch in its Began phase wins
		// over a mouse press in the same frame.
		if (!m_bBegan) {
			if (Input.touchCount>0) {
				Touch stTouch = Input.GetTouch(0);
				if (stTouch.phase == TouchPhase.Began) {
					m_bBegan = true;
					m_bMoved = false;
					m_bEnded = false;
					m_nTapBeganRealTime = GARNETORTimer.Instance.sec;
						m_nTapEndedRealTime = 0;
					m_nTapBeganTime = Time.time;
					m_nTapEndedTime = 0f;
					m_BeganPos = new Vector2(stTouch.position.x,stTouch.position.y);
					m_NowPos = new Vector2(stTouch.position.x,stTouch.position.y);
					m_LastPos = new Vector2(stTouch.position.x,stTouch.position.y);
					return;
				}
			}
			if (Input.GetMouseButtonDown(0)) {
				//Touch began
				m_bBegan = true;
				m_bMoved = false;
				m_bEnded = false;
				m_nTapBeganRealTime = GARNETORTimer.Instance.sec;
				m_nTapEndedRealTime = 0;
				m_nTapBeganTime = Time.time;
				m_nTapEndedTime = 0f;
				// Input.mousePosition is a Vector3, and the assignment keeps only x and y. Mouse
				// and touch positions share a screen-pixel frame with its origin at the bottom
				// left.
				m_BeganPos = Input.mousePosition;
				m_NowPos = Input.mousePosition;
				m_LastPos = Input.mousePosition;
				return;
			}
		}
		
		if (Input.touchCount>0) {
			Touch stTouch = Input.GetTouch(0);
			if (stTouch.phase == TouchPhase.Moved) {
				m_bMoved = true;
				m_bEnded = false;
				m_LastPos = m_NowPos;
				m_NowPos = new Vector2(stTouch.position.x,stTouch.position.y);
				return;
			}
		}
		
		// While the button is held this branch returns early, so the release checks below can only
		// run once it is up.
		if (Input.GetMouseButton(0)) {
			if (m_nTapBeganTime != 0) {
				//Moved
				m_bMoved = true;
				m_bEnded = false;
				m_LastPos = m_NowPos;
				m_NowPos = Input.mousePosition;
			}
			return;
		}

		if (Input.touchCount>0) {
			Touch stTouch = Input.GetTouch(0);
			
			if (stTouch.phase == TouchPhase.Ended) {
				m_bEnded = true;
				m_nTapEndedRealTime = GARNETORTimer.Instance.sec;
				m_nTapEndedTime = Time.time;
				m_LastPos = m_NowPos;
				m_NowPos = new Vector2(stTouch.position.x,stTouch.position.y);
				m_EndedPos = m_NowPos;
				// The class comes from the first and last points only. The path in between plays
				// no part.
				m_LastTapType = _checkTapType(m_BeganPos,m_EndedPos);
				return;
			}
		}

		
		if (Input.GetMouseButtonUp(0)) {
			//Touch ended
			m_bEnded = true;
			m_nTapEndedRealTime = GARNETORTimer.Instance.sec;
			m_nTapEndedTime = Time.time;
			m_LastPos = m_NowPos;
			m_NowPos = Input.mousePosition;
			m_EndedPos = m_NowPos;
			m_LastTapType = _checkTapType(m_BeganPos,m_EndedPos);
			return;
		}
		
	}
	
	public void reset() {
		m_bBegan=false;
		m_bMoved=false;
		m_bEnded=false;
		Debug.Log("GARNETORTap reset");
	}

	/// <summary>
	/// Example in FLICK mode, from (0,0) to (10,20): the aim is about 63.4°, which lands in
	/// (45,135], so the result is F_UP. FLICK mode never returns TAP, however short the stroke.
	/// </summary>
	public TAP_TYPE _checkTapType(Vector2 began,Vector2 ended){

		TAP_TYPE nType = TAP_TYPE.TAP;
		float xdiff = began.x - ended.x;
		float ydiff = began.y - ended.y;
		
		if (m_Mode == MODE.FLICK) {
			//flick
			float nAim = _getAim(began,ended);
			if (nAim <= 45f && nAim > -45f) {
				nType = TAP_TYPE.F_RIGHT;
			}else if (nAim > 45f && nAim <= 135f) {
				nType = TAP_TYPE.F_UP;
			}else if (nAim <= -45f && nAim > -135f) {
				nType = TAP_TYPE.F_DOWN;
			}else {
				nType = TAP_TYPE.F_LEFT;
			}
		}
		else if (m_Mode == MODE.TAP_AND_FLICK) {
			//taps and flick
			if (Mathf.Abs(xdiff) < 30f && Mathf.Abs(ydiff) < 30f) {
				nType = TAP_TYPE.TAP;
			}else {
				float nAim = _getAim(began,ended);
				// Eight sectors around 0° point right and 90° up. Example, from (0,0) to (40,40):
				// the stroke is past the tap box and aims at 45°, which lies in (20,70), so the
				// result is F_UP_RIGHT.
				if (nAim <= 20f && nAim >= -20f) {
					nType = TAP_TYPE.F_RIGHT;
				}else if (nAim < 70f && nAim > 20f) {
					nType = TAP_TYPE.F_UP_RIGHT;
				}else if (nAim >= 70f && nAim <= 110f) {
					nType = TAP_TYPE.F_UP;
				}else if (nAim > 110f && nAim < 160f) {
					nType = TAP_TYPE.F_UP_LEFT;
				}else if (nAim > -70f && nAim < -20f) {
					nType = TAP_TYPE.F_DOWN_RIGHT;
				}else if (nAim <= -70f && nAim >= -110f) {
					nType = TAP_TYPE.F_DOWN;
				}else if (nAim < -110 && nAim > -160f) {
					nType = TAP_TYPE.F_DOWN_LEFT;
				}else if (nAim >= 160f || nAim <= -160f) {
					nType = TAP_TYPE.F_LEFT;
				}
			}
		}
		
		return nType;
	}

	/// <summary>
	/// Returns the direction from p1 to p2 in degrees, in the range (-180,180], with 0 pointing
	/// right and 90 pointing up. Example: from (0,0) to (0,-5), Atan2(-5,0) gives -90°.
	/// </summary>
	public float _getAim(Vector2 p1,Vector2 p2){
		float xdiff = p2.x - p1.x;
		float ydiff = p2.y - p1.y;
		float nRad = Mathf.Atan2(ydiff,xdiff);
		return nRad*Mathf.Rad2Deg;
	}
}
