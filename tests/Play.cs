using System;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// A fresh scene in its own save folder and language, played with the player's own lines; what the
// game and the stand-ins print is kept to read.
public sealed class Play : IDisposable
{
	private static readonly System.Collections.Generic.Dictionary<string, string> OPPOSITE = new System.Collections.Generic.Dictionary<string, string> {
		{ "up", "down" }, { "down", "up" }, { "left", "right" }, { "right", "left" } };
	private readonly StringWriter m_Output = new StringWriter();
	private readonly TextWriter m_Console = Console.Out;
	public readonly Session Session;
	public readonly string SaveFolder;

	public Play(string language = "en-US", string saveFolder = null)
	{
		SaveFolder = saveFolder ?? Directory.CreateTempSubdirectory("flick-run-test").FullName;
		Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", SaveFolder);
		CultureInfo.CurrentUICulture = new CultureInfo(language);
		Console.SetOut(m_Output);
		Session = new Session();
	}

	public string Output { get { return m_Output.ToString(); } }

	public string Shown { get { return Session.Look(); } }

	// The save as the preferences file holds it.
	public string Saved {
		get { return System.Text.Json.JsonSerializer.Deserialize<System.Collections.Generic.Dictionary<string, string>>(File.ReadAllText(Path.Combine(SaveFolder, "PlayerPrefs.json"))).Values.Single(); }
	}

	public void Do(params string[] lines)
	{
		foreach (string line in lines) {
			Session.Do(line);
		}
	}

	// The title's stay and its fade.
	public void ToMenu() { Do("wait 2.7"); }

	// From the menu through the 3-2-1-GO countdown.
	public void Run(string button = "ButtonStart") { Do("click " + button, "wait 1.3"); }

	// A run lost to its first arrow, and its results after the 4 s wait.
	public void ToResults()
	{
		ToMenu();
		Run();
		Lose();
		Do("wait 4.3");
	}

	// Lets the first arrow pass the centre unflicked: the run ends and its buttons go.
	public void Lose() { Until(() => GameObject.Find("ButtonGamePause") == null, 12); }

	public static T Get<T>(string path) { return GameObject.Find(path).GetComponent<T>(); }

	public static bool Visible(string path)
	{
		GameObject obj = GameObject.Find(path);
		return obj != null && obj.GetComponent<Graphic>().color.a > 0;
	}

	public void Until(Func<bool> done, double seconds)
	{
		double until = Time.realtimeSinceStartup + seconds;
		while (!done()) {
			if (Time.realtimeSinceStartup > until) {
				throw new TimeoutException("the game did not get there in " + seconds + " s");
			}
			Session.Frame();
		}
	}

	// Watches the arrow being judged and flicks it in its direction so that the flick lands when
	// the arrow is about that far from the centre (the flick takes four frames), or the other way.
	public void FlickAt(float distance, bool wrong = false)
	{
		string direction = null;
		Until(() => {
			var arrows = Enumerable.Range(0, 6).Select(i => GameObject.Find("ImageLabelGameTapIcon" + i)).Where(o => o != null && o.GetComponent<Image>().color.a > 0)
				.Select(o => Arrow(o.transform)).OrderBy(a => a.remaining).ToList();
			float lead = (300 + int.Parse(Get<Text>("TextGameScore").text.TrimEnd('m')) / 5f) * 4 / 60f;
			if (arrows.Count > 0 && arrows[0].remaining - lead <= distance) {
				direction = wrong ? OPPOSITE[arrows[0].direction] : arrows[0].direction;
			}
			return direction != null;
		}, 10);
		Do("flick " + direction);
	}

	private static (string direction, float remaining) Arrow(Transform arrow)
	{
		switch ((int)Math.Round(arrow.eulerAngles.z) % 360) {
		case 270: return ("right", arrow.position.x);
		case 180: return ("down", -arrow.position.y);
		case 90: return ("left", -arrow.position.x);
		default: return ("up", arrow.position.y);
		}
	}

	public void Dispose() { Console.SetOut(m_Console); }
}
