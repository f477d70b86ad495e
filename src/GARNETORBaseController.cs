/*
 * Base behaviour for UI screens that fade their buttons in and out. show() activates the object
 * and starts a fade-in, and hide() starts a fade-out without deactivating it.
 * _changeButtonsAlphaAndScale turns those flags and GARNETORTimer time into an alpha value, or -1
 * when no fade is running. The static helpers find named child objects, cache their components in
 * a StructFaderButton, and then set clamped alpha, colour or scale on them.
 */
using UnityEngine;
using UnityEngine.UI;

public class GARNETORBaseController : MonoBehaviour 
{
	/// <summary>
	/// Fade length in seconds, measured against GARNETORTimer.Instance.sec.
	/// </summary>
	protected const float BUTTONS_FADE_TIME = 0.2f;
	protected const float BUTTONS_FADE_SCALE = 0.5f;

	protected bool m_bFinished;
	protected bool m_bShowing;
	protected bool m_bStartFadeInForButtons;
	protected bool m_bStartFadeOutForButtons;
	/// <summary>
	/// 0.0 means no fade start has been recorded yet, so the first fading call records the current
	/// time. A finished fade puts it back to 0.0.
	/// </summary>
	protected double m_nButtonsFadeStartTime;

	// 情報格納
	public struct StructFaderButton
	{
		/// <summary>
		/// Which fields are filled depends on the init helper that was used, and the rest keep
		/// their earlier values.
		/// </summary>
		public GameObject obj;
		public GARNETORButton scriptButton;
		public GARNETORScreenFader scriptFader;
		public Animator animator;
		public Image image;
		public Text text;
		public RectTransform rectTransform;
	};

	public bool Finished
	{
		get 
		{
			return m_bFinished;
		} 
	}

	public bool Showing
	{
		get 
		{
			return m_bShowing;
		} 
	}

	// -------------------------------------------------------
	public void init()
	{
		m_bShowing = false;
		m_bStartFadeInForButtons = false;
		m_bStartFadeOutForButtons = false;

		// The object stays inactive until show() switches it on again.
		gameObject.SetActive(false);
	}

	public void show()
	{
		gameObject.SetActive(true);

		// The two fade flags are kept mutually exclusive, so a new show cancels a pending
		// fade-out.
		m_bStartFadeInForButtons = true;
		m_bStartFadeOutForButtons = false;

		m_bShowing = true;
	}

	public void hide()
	{
		m_bShowing = false;
		// The object stays active so that the fade-out can still be computed and drawn.
		m_bStartFadeOutForButtons = true;
		m_bStartFadeInForButtons = false;
	}
	
	// -------------------------------------------------------

	protected float _changeButtonsAlphaAndScale()
	{
		// -1 is returned only when neither fade flag is set. This lets callers tell "no fade
		// running" apart from a real alpha value.
		float alpha = 1.0f;

		if (m_bStartFadeInForButtons)
		{
			if (m_nButtonsFadeStartTime == 0.0)
			{
				m_nButtonsFadeStartTime = GARNETORTimer.Instance.sec;
			}

			// Once more than 0.2 s has passed, the fade ends: the flag is cleared, the start time
			// is reset for the next fade, and the final alpha is 1.
			if (GARNETORTimer.Instance.sec - m_nButtonsFadeStartTime > BUTTONS_FADE_TIME)
			{
				m_nButtonsFadeStartTime = 0.0;
				m_bStartFadeInForButtons = false;
				alpha = 1.0f;
			}
			else
			{
				// Example: 0.05 s elapsed gives 0.05 / 0.2 = 0.25.
				alpha = (float)((GARNETORTimer.Instance.sec - m_nButtonsFadeStartTime) / BUTTONS_FADE_TIME);
			}
		}
		else if (m_bStartFadeOutForButtons)
		{
			if (m_nButtonsFadeStartTime == 0.0)
			{
				m_nButtonsFadeStartTime = GARNETORTimer.Instance.sec;
			}
			
			if (GARNETORTimer.Instance.sec - m_nButtonsFadeStartTime > BUTTONS_FADE_TIME)
			{
				m_nButtonsFadeStartTime = 0.0;
				m_bStartFadeOutForButtons = false;
				alpha = 0.0f;
			}
			else
			{
				// Example: 0.15 s elapsed gives 1 - 0.75 = 0.25.
				alpha = (float)(1.0 - (GARNETORTimer.Instance.sec - m_nButtonsFadeStartTime) / BUTTONS_FADE_TIME);
			}
		}
		else
		{
			// フェード中はない
			return -1.0f;
		}

		// The clamp keeps the returned value inside 0..1.
		if (alpha > 1.0f)
		{
			alpha = 1.0f;
		}
		if (alpha < 0.0f)
		{
			alpha = 0.0f;
		}

		return alpha;
	}

	// -------------------------------------------------------
	// internal

	protected static void initButton(GameObject parent, ref StructFaderButton obj, string name)
	{
		// The struct is passed by ref, so these assignments reach the caller's field and not a
		// copy. FindChild looks up a direct child by name, and a missing child makes .gameObject
		// throw a NullReferenceException.
		obj.obj = parent.transform.FindChild(name).gameObject;
		obj.scriptButton = obj.obj.GetComponent<GARNETORButton>();
		obj.animator = obj.obj.GetComponent<Animator>();
		obj.image = obj.obj.GetComponent<Image>();
		obj.rectTransform = obj.obj.GetComponent<RectTransform>();
	}

	protected static void initPanel(GameObject parent, ref StructFaderButton obj, string name)
	{
		// Panels only need an image and a transform for fading and scaling.
		obj.obj = parent.transform.FindChild(name).gameObject;
		obj.image = obj.obj.GetComponent<Image>();
		obj.rectTransform = obj.obj.GetComponent<RectTransform>();
	}

	protected static void initImageLabel(GameObject parent, ref StructFaderButton obj, string name)
	{
		// Unlike buttons, image labels also cache a GARNETORScreenFader.
		obj.obj = parent.transform.FindChild(name).gameObject;
		obj.image = obj.obj.GetComponent<Image>();
		obj.animator = obj.obj.GetComponent<Animator>();
		obj.scriptFader = obj.obj.GetComponent<GARNETORScreenFader>();
		obj.rectTransform = obj.obj.GetComponent<RectTransform>();
	}

	protected static void initText(GameObject parent, ref StructFaderButton obj, string name)
	{
		// Text entries use the Text component instead of Image.
		obj.obj = parent.transform.FindChild(name).gameObject;
		obj.text = obj.obj.GetComponent<Text>();
		obj.scriptFader = obj.obj.GetComponent<GARNETORScreenFader>();
		obj.rectTransform = obj.obj.GetComponent<RectTransform>();
	}

	// --------------------------------

	protected static void changeButtonAlpha(StructFaderButton obj, float alpha)
	{
		// The struct comes by value, but Image is a component reference, so the colour change
		// still reaches the real object.
		if (alpha < 0.0f)
		{
			alpha = 0.0f;
		}
		if (alpha > 1.0f)
		{
			alpha = 1.0f;
		}
		
		// Color is a value type, so the RGB is kept and a whole new Color is assigned with only
		// the alpha replaced.
		Color c = obj.image.color;
		obj.image.color = new Color(c.r, c.g, c.b, alpha);
	}

	protected static void changeImageAlpha(StructFaderButton obj, float alpha)
	{
		// Identical to changeButtonAlpha: clamps the alpha, then replaces only the image alpha.
		if (alpha < 0.0f)
		{
			alpha = 0.0f;
		}
		if (alpha > 1.0f)
		{
			alpha = 1.0f;
		}
		
		Color c = obj.image.color;
		obj.image.color = new Color(c.r, c.g, c.b, alpha);
	}

	protected static void changeTextAlpha(StructFaderButton obj, float alpha)
	{
		// Same clamping as the image version, but applied to the Text colour.
		if (alpha < 0.0f)
		{
			alpha = 0.0f;
		}
		if (alpha > 1.0f)
		{
			alpha = 1.0f;
		}
		
		Color c = obj.text.color;
		obj.text.color = new Color(c.r, c.g, c.b, alpha);
	}

	protected static void changeImageColor(StructFaderButton obj, float r, float g, float b, float a)
	{
		// Each channel is clamped on its own, e.g. (1.5, -0.2, 0.5, 2) becomes (1, 0, 0.5, 1).
		if (r < 0.0f)
		{
			r = 0.0f;
		}
		if (r > 1.0f)
		{
			r = 1.0f;
		}
		if (g < 0.0f)
		{
			g = 0.0f;
		}
		if (g > 1.0f)
		{
			g = 1.0f;
		}
		if (b < 0.0f)
		{
			b = 0.0f;
		}
		if (b > 1.0f)
		{
			b = 1.0f;
		}
		if (a < 0.0f)
		{
			a = 0.0f;
		}
		if (a > 1.0f)
		{
			a = 1.0f;
		}

		obj.image.color = new Color (r, g, b, a);
	}

	protected static void changeTextColor(StructFaderButton obj, float r, float g, float b, float a)
	{
		// Same per-channel clamp as changeImageColor, applied to the Text colour.
		if (r < 0.0f)
		{
			r = 0.0f;
		}
		if (r > 1.0f)
		{
			r = 1.0f;
		}
		if (g < 0.0f)
		{
			g = 0.0f;
		}
		if (g > 1.0f)
		{
			g = 1.0f;
		}
		if (b < 0.0f)
		{
			b = 0.0f;
		}
		if (b > 1.0f)
		{
			b = 1.0f;
		}
		if (a < 0.0f)
		{
			a = 0.0f;
		}
		if (a > 1.0f)
		{
			a = 1.0f;
		}

		obj.text.color = new Color (r, g, b, a);
	}
	
	protected static void changeButtonScale(StructFaderButton obj, float scale)
	{
		// The same factor is applied on all three axes, so the element scales uniformly.
		obj.rectTransform.localScale = new Vector3(scale, scale, scale);
	}

	// ------------------------------------------------
}
