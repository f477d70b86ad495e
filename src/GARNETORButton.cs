using UnityEngine;
using UnityEngine.UI;

public class GARNETORButton : MonoBehaviour {
	private bool m_bPushed;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {

	}

	// Buttonクリック時
	public void OnClick () {
		// Stays true until pushed is set false; repeated clicks count once.
		m_bPushed = true;
	}

	public bool pushed {
		get { return m_bPushed; }
		set { m_bPushed = value; }
	}
}
