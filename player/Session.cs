// The player's hands and eyes on the game: a fresh scene, then one typed line at a time, played over
// the engine's frames in real time, about 60 a second.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

public class Session
{
	private const double FRAME_TIME = 1.0 / 60.0;
	private const float FLICK_LENGTH = 200f;

	private readonly Stopwatch m_Clock = Stopwatch.StartNew();
	private double m_nNextFrame;

	public Session()
	{
		EngineLoop.Reset();
		GameScene.Build();
	}

	// False once the line ends the game.
	public bool Do(string line)
	{
		string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		switch (words.FirstOrDefault()) {
		case null:
			break;
		case "click" when words.Length == 2:
			Click(words[1]);
			break;
		case "flick" when words.Length == 2 && Direction(words[1]) is Vector3 direction:
			Drag(direction * FLICK_LENGTH, 2);
			break;
		case "tap":
			Drag(Vector3.zero, 0);
			break;
		case "wait" when words.Length == 2 && double.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out double seconds):
			double until = m_Clock.Elapsed.TotalSeconds + seconds;
			while (m_Clock.Elapsed.TotalSeconds < until) {
				Frame();
			}
			break;
		case "look":
			Console.Write(Look());
			break;
		case "quit":
			// Leaving the game on a phone sends it to the background first.
			EngineLoop.SendToAll("OnApplicationPause", true);
			return false;
		default:
			Console.WriteLine("say: click NAME | flick up|down|left|right | tap | wait SECONDS | look | quit");
			break;
		}
		return true;
	}

	// One engine frame, then a rest until the next one is due.
	public void Frame()
	{
		EngineLoop.Step();
		m_nNextFrame = Math.Max(m_nNextFrame + FRAME_TIME, m_Clock.Elapsed.TotalSeconds - FRAME_TIME);
		double rest = m_nNextFrame - m_Clock.Elapsed.TotalSeconds;
		if (rest > 0) {
			Thread.Sleep(TimeSpan.FromSeconds(rest));
		}
	}

	// What the screen shows: the open screens, then each text and image that can be seen, unless covered.
	public static string Look()
	{
		StringBuilder screen = new StringBuilder();
		screen.AppendLine("screens: " + string.Join(", ", Found<GARNETORBaseController>().Select(c => c.gameObject.name).Distinct()));
		foreach (Text text in Found<Text>().Where(t => t.color.a > 0 && !Covered(t))) {
			screen.AppendLine("text " + text.gameObject.name + ": " + text.text.Replace("\n", " "));
		}
		foreach (Image image in Found<Image>().Where(i => i.color.a > 0 && !Covered(i))) {
			Vector3 at = image.transform.position;
			float turn = image.transform.eulerAngles.z;
			screen.AppendLine(string.Format(CultureInfo.InvariantCulture, "image {0} at ({1:F0}, {2:F0}){3}", image.gameObject.name, at.x, at.y, turn > 0.5f ? string.Format(CultureInfo.InvariantCulture, " turned {0:F0}", turn) : ""));
		}
		return screen.ToString();
	}

	private static T[] Found<T>() { return UnityEngine.Object.FindObjectsOfType(typeof(T)).Cast<T>().ToArray(); }

	// Whether a screen drawn above the part's own (later among the canvas's children) has a
	// full-screen panel open, which takes the presses and hides what is beneath.
	private static bool Covered(Component part)
	{
		Transform screen = ScreenOf(part.transform);
		return Found<Image>().Select(i => i.transform).OfType<RectTransform>()
			.Any(panel => panel.sizeDelta.x >= Screen.width && panel.sizeDelta.y >= Screen.height
				&& ScreenOf(panel).parent == screen.parent && ScreenOf(panel).GetSiblingIndex() > screen.GetSiblingIndex());
	}

	// The canvas's child that holds the part.
	private static Transform ScreenOf(Transform part)
	{
		while (part.parent != null && part.parent.parent != null) {
			part = part.parent;
		}
		return part;
	}

	// A touch on the button as the UI would pass it on.
	private void Click(string name)
	{
		GARNETORButton button = Found<GARNETORButton>().FirstOrDefault(b => b.gameObject.name == name);
		if (button == null) {
			Console.WriteLine("no active button named " + name);
			return;
		}
		if (Covered(button)) {
			Console.WriteLine(name + " is covered by the screen on top");
			return;
		}
		button.OnClick();
		Frame();
	}

	// A press at the screen's centre, moved over some frames by the offset, then let go.
	private void Drag(Vector3 offset, int moves)
	{
		Vector3 centre = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		for (int i = 0; i <= moves; i++) {
			EngineLoop.SetMouse(true, centre + offset * (moves == 0 ? 0 : (float)i / moves));
			Frame();
		}
		EngineLoop.SetMouse(false, centre + offset);
		Frame();
	}

	private static Vector3? Direction(string word)
	{
		switch (word) {
		case "up": return new Vector3(0, 1, 0);
		case "down": return new Vector3(0, -1, 0);
		case "left": return new Vector3(-1, 0, 0);
		case "right": return new Vector3(1, 0, 0);
		}
		return null;
	}
}
