/*
 * Spins this object about its x axis by m_nSpeed degrees per second, starting from its rotation at
 * Start; setSpeed changes the rate at runtime.
 */
using UnityEngine;

public class ORDRotateBG : MonoBehaviour {
	float m_nSpeed = 1.0f;
	Vector3 m_Rot;

	protected static ORDRotateBG instance;
	public static ORDRotateBG Instance{
		get{
			if (instance == null) {
				instance =  (ORDRotateBG)FindObjectOfType (typeof(ORDRotateBG));
				if (instance == null) {
					Debug.LogError ("ORDRotateBG Instance Error");                
				}
	        
			}
			return instance;
		}
	}

	void Start () {
		m_Rot = transform.rotation.eulerAngles;
	}
	
	// Update is called once per frame
	void Update () {
		// Scaling by deltaTime keeps the spin rate independent of the frame rate.
		m_Rot.x += m_nSpeed * Time.deltaTime;
		if (m_Rot.x < -0) {
			m_Rot.x += 360.0f;
		}
		if (m_Rot.x >= -360) {
			m_Rot.x -= 360.0f;
		}
		transform.eulerAngles = m_Rot;
	}

	public void setSpeed(float speed){
		m_nSpeed = speed;
	}

}
