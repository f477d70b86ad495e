/*
 * Maps cast states to Animator trigger hashes and fires the matching trigger when the state
 * changes. Callers drive it through changeState and adjust playback with setSpeed.
 */
using UnityEngine;

[RequireComponent (typeof (Animator))]

public class ORDCastStateMachine : MonoBehaviour {
	public enum STATE {
		WALK,
		RUN,
		RUN_R,
		RUN_L,
		DEAD,
		NUM,
	}
	
	private STATE m_State;
	private STATE m_LastState;
	private STATE m_NextState;
	
	private Animator m_Animator;
	
	/// <summary>
	/// Indexed by STATE, and sized by NUM so that each state has a slot.
	/// </summary>
	private int[] m_AnimationID = new int[(int)(STATE.NUM)];

	void Awake() 
	{
		m_Animator = GetComponent<Animator>();
		m_AnimationID[(int)STATE.WALK]		= Animator.StringToHash("Do Walk");
		m_AnimationID[(int)STATE.RUN]		= Animator.StringToHash("Do Run");
		m_AnimationID[(int)STATE.DEAD]		= Animator.StringToHash("Do FallDown");
	}
	
	void Start () {
	
	}

	void Update () {
		
	}

	public void changeState(STATE state){
		m_NextState = state;
		m_LastState = m_State;

		Debug.Log("changeState Cast " + m_NextState);

		// Asking again for the current state fires no trigger, so the animation isn't restarted.
		if (m_State != m_NextState) {
			m_Animator.SetTrigger(m_AnimationID[(int)m_NextState]);
		}

		switch (m_NextState) {
		case STATE.WALK:

			break;
		case STATE.RUN:

			break;
		case STATE.RUN_L:

			break;
		case STATE.RUN_R:

			break;
		case STATE.DEAD:
			
			break;
		}
		m_State = m_NextState;
	}

	public void setSpeed(float speed){
		// This changes the speed of every layer on this Animator. A value of 1 is normal speed.
		m_Animator.speed = speed;
	}
}
