using UnityEngine;

/// <summary>
/// Sits beside an Animator that plays a fade. After reset, isFinished turns true once the state
/// started by the next trigger has played to its end (normalizedTime 1).
/// </summary>
public class GARNETORScreenFader : MonoBehaviour {
	private Animator m_Animator;
	private bool m_bPlaying;
	private bool m_bFinished;

	void Awake() {
		m_Animator = GetComponent<Animator>();
	}

	void Update() {
		// A state below 1 is the new fade playing; reaching 1 after that ends it.
		if (m_Animator.GetCurrentAnimatorStateInfo(0).normalizedTime < 1.0f) {
			m_bPlaying = true;
		}else if (m_bPlaying) {
			m_bFinished = true;
		}
	}

	public void reset() {
		m_bPlaying = false;
		m_bFinished = false;
	}

	public bool isFinished() {
		return m_bFinished;
	}
}
