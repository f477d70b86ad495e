using UnityEngine;

/// <summary>
/// Sits on the main camera: its field of view, its X angle and where it looks.
/// </summary>
public class GARNETORCameraManager : MonoBehaviour {
	private Camera m_Camera;

	protected static GARNETORCameraManager instance;
	public static GARNETORCameraManager Instance {
		get {
			if (instance == null) {
				instance = (GARNETORCameraManager)FindObjectOfType(typeof(GARNETORCameraManager));
				if (instance == null) {
					Debug.LogError("GARNETORCameraManager Instance Error");
				}
			}
			return instance;
		}
	}

	void Awake() {
		m_Camera = GetComponent<Camera>();
	}

	public Camera getCamera() {
		return m_Camera;
	}

	public void setFov(float fov) {
		m_Camera.fieldOfView = fov;
	}

	public void rotX(float x) {
		Vector3 rot = transform.eulerAngles;
		rot.x = x;
		transform.eulerAngles = rot;
	}

	/// <summary>
	/// Turns the camera to face the point from where it stands, with no roll.
	/// </summary>
	public void lookAt(Vector3 target) {
		Vector3 dir = target - transform.position;
		float yaw = Mathf.Atan2(dir.x, dir.z) * Mathf.Rad2Deg;
		float pitch = -Mathf.Atan2(dir.y, Mathf.Sqrt(dir.x * dir.x + dir.z * dir.z)) * Mathf.Rad2Deg;
		transform.eulerAngles = new Vector3(pitch, yaw, 0.0f);
	}

	public Vector3 getPos() {
		return transform.position;
	}
}
