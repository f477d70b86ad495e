/*
 * Keeps one web view alive at a time. show makes a fresh WebViewObject on its own GameObject, and
 * hide only changes that object's visibility.
 */
using UnityEngine;

public class GARNETORWebviewWrapper : MonoBehaviour {
	
	private WebViewObject webViewObject;
	protected static GARNETORWebviewWrapper instance ;
	public static GARNETORWebviewWrapper Instance {
		get {
			if (instance == null) {
				instance = (GARNETORWebviewWrapper)FindObjectOfType(typeof(GARNETORWebviewWrapper));
				if (instance == null) {
					Debug.LogError("GARNETORWebviewWrapper Instance Error");
				}
			}
			return instance;
		}
	}
	
	void Awake() 
	{
	}
	
	void Start ()
	{
	}
	
	void Update () 
	{
	}
	
	/// <summary>
	/// Each call replaces the last call's GameObject with a new one, which hide acts on.
	/// </summary>
	public void show(string url){
		if (webViewObject != null) {
			Destroy(webViewObject.gameObject);
		}
		webViewObject = (new GameObject("WebViewObject")).AddComponent<WebViewObject>();
		webViewObject.Init(
			(msg) => {
				Debug.Log(msg);
			}
		);
		webViewObject.LoadURL(url);
		// Leaves a bottom strip of 9% of screen height uncovered. Example: 1920 px gives 172 after
		// truncation.
		webViewObject.SetMargins(0, 0, 0, (int)(Screen.height * 0.09f));
		webViewObject.SetVisibility(true);
	}

	public void hide(){
		// Needs show to have run first, or webViewObject is null.
		webViewObject.SetVisibility(false);
	}

}
