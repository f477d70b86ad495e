/*
 * Drives a day-night cycle from this object's Z rotation. Each frame it turns the object, aims and
 * dims the light, tints it, and gives the camera background and the fog a matching sky color.
 * Start sets a random starting angle and caches the camera that Update writes to.
 */
using UnityEngine;

public class GARNETORRotateBGAndLight : MonoBehaviour
{
	public Vector3 ForceVec;
	public Light LightOfSun;

	private Camera	m_Camera;
	private Vector3 m_CenterPos = new Vector3(0, -200f, 0);
	private float	m_nLength	= -200f;
	private float	m_nDeg2Rad	= Mathf.PI/180.0f;
	private float	m_nRotDistance = 225;
	void Start()
	{
		this.transform.Rotate (ForceVec * Random.value * 1000f);
		m_Camera = GARNETORCameraManager.Instance.getCamera();
	}

	void Update()
	{
		Vector3 nRot = this.transform.rotation.eulerAngles;
		float nZDeg = nRot.z + m_nRotDistance;
		if( nZDeg < 0 ){
			nZDeg += 360;
		}
		if( nZDeg >= 360 ){
			nZDeg -= 360;
		}
		// nDeg keeps the unfolded angle for coloring; the next lines fold nZDeg into 90..270.
		float nDeg = nZDeg;
		if( nZDeg >= 270.0f ){ //操作を自然な速さにするため、以下数行を追加
			nZDeg -= 180;
		}
		if( nZDeg < 90.0f ){
			nZDeg += 180;
		}
		// Folded angles strictly between 130 and 230 turn by ForceVec, and all others turn five
		// times faster. Z = 0 gives 225, which lies inside the band.
		if( nZDeg < 230.0f && nZDeg > 130.0f ){ //自然な速さにするための処理
			this.transform.Rotate (ForceVec * Time.timeScale);
		}else{
			this.transform.Rotate (ForceVec * 5.0f * Time.timeScale);
		}
		
		nZDeg = 360.0f - nZDeg; //反転

		Vector3 nRotLight = this.LightOfSun.transform.rotation.eulerAngles;
		nRotLight.y = nZDeg;
		this.LightOfSun.transform.rotation = Quaternion.Euler(nRotLight );

		// nZDeg is now in 90..270, so the Sin argument is 0..180 degrees and intensity stays in
		// 0..1. A folded 225 becomes 135 here, which gives about 0.71.
		float sin = Mathf.Sin((nZDeg-90.0f)*m_nDeg2Rad );
		LightOfSun.intensity = sin;

		float col = 0.0f;
		float r = 0.0f;
		float g = 0.0f;
		float b = 0.0f;
		nDeg += 90.0f;
		if( nDeg < 0 ){
			nDeg += 360.0f;
		}
		if( nDeg >= 360.0f ){
			nDeg -= 360.0f;
		}
		// The unfolded angle plus 90 picks a quarter-turn band, and col is the 0..1 position
		// within it. For example, 315 gives col 0.5, so r is 0.25, g is 0 and b is 0.5.
		if( nDeg >= 270.0f ){
			col = (nDeg-270.0f) / 90.0f;
			r = (col)*0.5f;
			g = 0.0f;
			b = (1-col);
		}else if( nDeg >= 180.0f ){
			col = (nDeg-180.0f) / 90.0f;
			r = (1-col);
			g = (1-col);
			b = 1-(1-col)*0.5f;
		}else if( nDeg >= 90.0f ){
			col = (nDeg-90.0f) / 90.0f;
			r = 1;
			g = 1;
			b = 0.5f+(1-col)*0.5f;
		}else{
			col = (nDeg) / 90.0f;
			r = 1-(1-col)*0.5f;
			g = col;
			b = col;
		}
		float r1 = r;
		float g1 = g;
		float b1 = b; 
		// Halving and then adding 0.5 keeps each light channel in 0.5..1.
		r1 /=2;
		g1 /=2;
		b1 /=2;
		r1 +=0.5f;
		g1 +=0.5f;
		b1 +=0.5f;
		LightOfSun.color = new Color(r1, g1, b1,1);

		if( nDeg < 0 ){
			nDeg += 360.0f;
		}
		if( nDeg >= 360.0f ){
			nDeg -= 360.0f;
		}
		if( nDeg >= 270.0f ){
			col = (nDeg-270.0f) / 90.0f;
			r = (col)*0.5f;
			g = 0.0f;
			b = (1-col)*0.2f;
			m_Camera.backgroundColor = new Color(r,g,b,1);
		}else if( nDeg >= 180.0f ){
			col = (nDeg-180.0f) / 90.0f;
			r = (1-col)*0.5f;
			g = (1-col)*0.5f;
			b = 0.2f+(1-col)*0.8f;
			m_Camera.backgroundColor = new Color(r,g,b,1);
		}else if( nDeg >= 90.0f ){
			col = (nDeg-90.0f) / 90.0f;
			r = 0.5f+(1-col)*0.2f;
			g = 0.5f+(1-col)*0.2f;
			b = 1.0f;
			m_Camera.backgroundColor = new Color(r,g,b,1);
		}else{
			col = (nDeg) / 90.0f;
			r = 0.7f-(1-col)*0.2f;
			g = 0.7f-(1-col)*0.7f;
			b = col;
			m_Camera.backgroundColor = new Color(r,g,b,1);
		}
		RenderSettings.fogColor = m_Camera.backgroundColor;
	}
}
