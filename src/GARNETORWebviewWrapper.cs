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
	/// Each call adds a new GameObject, and hide acts only on the most recent one.
	/// </summary>
	public void show(string url){
		webViewObject = (new GameObject("WebViewObject")).AddComponent<WebViewObject>();
		webViewObject.Init(
			(msg) => {
				Debug.Log(msg);
			}
		);
		webViewObject.LoadURL(url);
		// Leaves a bottom strip of 9% of the screen height uncovered. Example: 1920 px gives 172
		// px, since the cast truncates.
		webViewObject.SetMargins(0, 0, 0, (int)(Screen.height * 0.09f));
		webViewObject.SetVisibility(true);
	}

	/// <summary>
	/// Precondition: show must have been called first, otherwise webViewObject is null.
	/// </summary>
	public void hide(){
		webViewObject.SetVisibility(false);
	}

}
