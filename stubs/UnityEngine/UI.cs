// Stand-in for the engine's UI and image effects (UnityEngine.UI, UnityStandardAssets.ImageEffects,
// UnityEngine.Rendering): plain components that keep what the scripts set; nothing is drawn.
namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}
}

namespace UnityStandardAssets.ImageEffects
{
	public class DepthOfFieldDeprecated : UnityEngine.Behaviour { }
}

// ORDScrollBG names this namespace; a namespace reaches another assembly only with a type in it.
namespace UnityEngine.Rendering
{
	public enum ShadowCastingMode { Off, On }
}
