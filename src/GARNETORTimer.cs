/*
 * Keeps a real-time clock in seconds since Awake, read from DateTime.Now so that timeScale doesn't
 * change it. Update and the pause callback both refresh sec and deltaTime. lap measures from a
 * mark set with setLap or with the lap setter.
 */
using UnityEngine;
using System;

public class GARNETORTimer : MonoBehaviour {
	
	protected double m_nSec;
	protected double m_nLap;
	protected double m_nDeltaTime;
	private DateTime m_nStartTime;
	
	protected static GARNETORTimer m_Instance ;
	public static GARNETORTimer Instance
	{
		get {
			if (m_Instance == null) {
				m_Instance = (GARNETORTimer)FindObjectOfType(typeof(GARNETORTimer));
				if (m_Instance == null) {
					Debug.LogError("GARNETORTimer:Instance Error[m_Instance == null]");
				}
			}
			
			return m_Instance;
		}
	}
	
	public double sec
	{
		get { return m_nSec;}
	}
	
	public double deltaTime
	{
		get { return m_nDeltaTime;}
	}
	
	public double lap
	{
		set {m_nLap = value;}
		// Example: with a mark at 12.0 and sec at 15.5, lap reads 3.5. Until a mark is set, it
		// equals sec.
		get { return m_nSec - m_nLap;}
	}
	
	
	void Awake() 
	{
		m_nStartTime =DateTime.Now;
		m_nDeltaTime = 0;
	}
	
	// Update is called once per frame
	void Update () 
	{	
		double nOldSec = m_nSec;
		
		m_nSec = (DateTime.Now - m_nStartTime).TotalSeconds;
		m_nDeltaTime = m_nSec - nOldSec;
	}
	
	/// <summary>
	/// Unity calls this on resume too. The time spent paused therefore goes into the deltaTime
	/// computed here, not into the next Update's.
	/// </summary>
	void OnApplicationPause(bool pauseStatus) {
		double nOldSec = m_nSec;
		
		m_nSec = (DateTime.Now - m_nStartTime).TotalSeconds;
		m_nDeltaTime = m_nSec - nOldSec;
	}

	
	public void setLap()
	{
		m_nLap = m_nSec;
	}
	
}
