// Stand-ins for the phone's services the game calls: the leaderboard and play-count service
// (AppCCloud), the in-game browser view (WebViewObject) and the share sheet (SocialConnector).
// Nothing is sent anywhere; each call a player would see is printed.
using System;

public class AppCCloud
{
	public enum API { Gamers, Notification }

	public GamersService Gamers { get; } = new GamersService();

	public AppCCloud SetMK_iOS(string mediaKey) { return this; }
	public AppCCloud On(API api) { return this; }
	public AppCCloud Start() { return this; }

	public class GamersService
	{
		public void setActiveLeaderBoards(int[] boardIds) { }
		public void SetLeaderBoard(int boardId, int score) { Console.WriteLine("[leaderboard] board " + boardId + " gets score " + score); }
		public void IncPlayCount() { Console.WriteLine("[leaderboard] play count +1"); }
		public void OpenGamersView() { Console.WriteLine("[leaderboard] leaderboard view opened"); }
	}
}

public class WebViewObject : UnityEngine.MonoBehaviour
{
	private string m_Url;

	public void Init(Action<string> callback) { }
	public void LoadURL(string url) { m_Url = url; }
	public void SetMargins(int left, int top, int right, int bottom) { }
	public void SetVisibility(bool visible) { Console.WriteLine("[web page] " + m_Url + (visible ? " shown" : " hidden")); }
}

public static class SocialConnector
{
	public static void Share(string text, string url, string imagePath)
	{
		Console.WriteLine("[share sheet] \"" + text.Replace("\n", " ") + "\" " + url + " " + imagePath);
	}
}
