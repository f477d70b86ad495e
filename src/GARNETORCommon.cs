using UnityEngine;

/// <summary>
/// The language the game is shown in, and the factors that turn screen pixels into the UI's units.
/// The UI is laid out on a 640 x 1136 screen seen through the default runner's 80-degree camera.
/// </summary>
public class GARNETORCommon : MonoBehaviour {
	private const float REFERENCE_WIDTH		= 640f;
	private const float REFERENCE_HEIGHT	= 1136f;
	private const float REFERENCE_FOV		= 80f;

	protected static GARNETORCommon instance;
	public static GARNETORCommon Instance {
		get {
			if (instance == null) {
				instance = (GARNETORCommon)FindObjectOfType(typeof(GARNETORCommon));
				if (instance == null) {
					Debug.LogError("GARNETORCommon Instance Error");
				}
			}
			return instance;
		}
	}

	/// <summary>
	/// Japanese and Chinese keep their own texts; every other language gets English.
	/// </summary>
	public SystemLanguage LOCALIZATION() {
		SystemLanguage language = Application.systemLanguage;
		if (language == SystemLanguage.Japanese || language == SystemLanguage.Chinese) {
			return language;
		}
		return SystemLanguage.English;
	}

	public bool LOCALIZATION_JAPANESE() {
		return LOCALIZATION() == SystemLanguage.Japanese;
	}

	/// <summary>
	/// UI units per screen pixel across the width; 1 on the reference screen.
	/// </summary>
	public float SCREEN_SCALE() {
		return REFERENCE_WIDTH / Screen.width;
	}

	/// <summary>
	/// How much taller than the reference the screen's shape is; 1 on the reference shape.
	/// </summary>
	public float SCREEN_ASPECT_DIFFERENCE() {
		return ((float)Screen.height / Screen.width) / (REFERENCE_HEIGHT / REFERENCE_WIDTH);
	}

	/// <summary>
	/// How far the camera's view reaches compared with the reference field of view; 1 at 80 degrees.
	/// </summary>
	public float FOV_SCALE() {
		float fov = GARNETORCameraManager.Instance.getCamera().fieldOfView;
		return Mathf.Tan(fov / 2 * Mathf.Deg2Rad) / Mathf.Tan(REFERENCE_FOV / 2 * Mathf.Deg2Rad);
	}

	/// <summary>
	/// Atlas rects are written from the sheet's top-left corner; the engine counts from the bottom-left.
	/// For example (0, 0, 472, 512) on a 1024 sheet becomes (0, 512, 472, 512).
	/// </summary>
	public static Rect makeSpriteRect(Vector2 texSize, Rect rect) {
		return new Rect(rect.x, texSize.y - rect.y - rect.height, rect.width, rect.height);
	}
}
