/*
 * Rotates the object by ForceVec every frame, even when Time.timeScale is zero.
 */
using UnityEngine;

public class GARNETORRotateSkyBox : MonoBehaviour
{
	public Vector3 ForceVec;
	void Update()
	{
		this.transform.Rotate (ForceVec);
	}
}
