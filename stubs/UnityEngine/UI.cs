// Stand-in for the engine's UI and image effects (UnityEngine.UI, UnityStandardAssets.ImageEffects):
// plain components that keep what the scripts set; nothing is drawn.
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
