/*
 * Rotates the object by ForceVec each frame, halting whenever Time.timeScale is zero.
 */
using UnityEngine;

public class GARNETORRotateBG : MonoBehaviour
{
	public Vector3 ForceVec;
	void Update()
	{
		this.transform.Rotate (ForceVec * Time.timeScale);
	}
}
