using UnityEngine;

/// <summary>
/// The camera's running sway: while enabled, the camera nods around its base X angle once a beat.
/// </summary>
public class GARNETORJitterMotion : MonoBehaviour {
	private const float SWAY_ANGLE = 0.5f;

	public bool enable = true;

	private float m_nRotX;
	private float m_nTime;

	protected static GARNETORJitterMotion instance;
	public static GARNETORJitterMotion Instance {
		get {
			if (instance == null) {
				instance = (GARNETORJitterMotion)FindObjectOfType(typeof(GARNETORJitterMotion));
				if (instance == null) {
					Debug.LogError("GARNETORJitterMotion Instance Error");
				}
			}
			return instance;
		}
	}

	void Update() {
		if (!enable) {
			return;
		}
		m_nTime += Time.deltaTime;
		float sway = Mathf.Sin(m_nTime * 2.0f * Mathf.PI / (float)Common.BEAT_TIME) * SWAY_ANGLE;
		GARNETORCameraManager.Instance.rotX(m_nRotX + sway);
	}

	/// <summary>
	/// Back to rest at the base angle.
	/// </summary>
	public void reset() {
		m_nTime = 0.0f;
		GARNETORCameraManager.Instance.rotX(m_nRotX);
	}

	public void rotateX(float x) {
		m_nRotX = x;
	}

	/// <summary>
	/// Stops the sway at game over; enable starts it again.
	/// </summary>
	public void finish() {
		enable = false;
		reset();
	}
}
