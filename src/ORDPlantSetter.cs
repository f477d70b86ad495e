/*
 * Scatters each plant in Plants on wake, giving it a random pitch over this object's rotation and
 * a random x within plus or minus XRange at height YPos.
 */
using UnityEngine;
using System;


public class ORDPlantSetter : MonoBehaviour {

	public GameObject[] Plants;
	public float YPos;
	public float XRange;

	GameObject[] m_Plants= new GameObject[30];

	protected static ORDPlantSetter instance;
	public static ORDPlantSetter Instance{
		get{
			if (instance == null) {
				// Searches the scene only while no instance is cached; it logs an error and
				// returns null if none exists.
				instance =  (ORDPlantSetter)FindObjectOfType (typeof(ORDPlantSetter));
				if (instance == null) {
					Debug.LogError ("ORDPlantSetter Instance Error");                
				}
	            
			}
			return instance;
		}
	}



	// Use this for initialization
	void Awake(){
		for (int o = 0; o < Plants.Length; o++) {
			Vector3 rot = transform.rotation.eulerAngles;

			rot.x = UnityEngine.Random.Range (0.0f, 359.0f);

			Plants [o].transform.localRotation = Quaternion.Euler(rot);

			Vector3 pos;
			// With XRange 5 and a random value of 0.3, this gives 0.3*10-5 = -2.
			pos.x = UnityEngine.Random.value * XRange * 2 - XRange;
			pos.y = YPos;
			pos.z = 0;
			Plants [o].transform.position = pos;
		}
	}
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}




}
