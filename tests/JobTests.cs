using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// One test for each job the game offers, played through the player's scene as a player would.
public class JobTests
{
	[Fact]
	public void Title_StaysThenFadesToWhiteAndOpensTheMenu()
	{
		using Play play = new Play();
		// The title is drawn last, over the menu screens, which are already shown beneath it.
		Assert.StartsWith("screens: Title, Menu, MenuRecord\n", play.Shown);
		Assert.Contains("image ImageLogo", play.Shown);
		play.Do("click ButtonStart", "click ButtonChichimoHidden", "wait 2");
		// The title's full-screen panel takes the press, so the menu's start button does nothing.
		Assert.Contains("ButtonStart is covered", play.Output);
		Assert.Contains("[sound] plays SE_TITLE_CHEE", play.Output);
		Assert.Contains("Fade Start", play.Output);
		Assert.StartsWith("screens: Title", play.Shown);
		// At 2 s the title is still up with no menu music. By 2.7 s the menu has taken over and
		// its music plays.
		Assert.DoesNotContain("BGM_MENU", play.Output);
		play.Do("wait 0.7");
		Assert.StartsWith("screens: Menu, MenuRecord\n", play.Shown);
		Assert.Contains("[sound] plays BGM_MENU (looping)", play.Output);
		Assert.Contains("[ad] AdMob banner shown at the Bottom", play.Output);
	}

	[Fact]
	public void MenuRecord_ShowsTheBestDistanceAndTheTitleOfTheSavedClasses()
	{
		string folder;
		using (Play first = new Play()) {
			first.ToMenu();
			Assert.Contains("text TextScore: 0m\ntext TextTitle: Rotten Knuckle\n", first.Shown);
			// The arguments are score, best combo and two classes, as the save test reads them
			// back. The score of 123 shows as 123m.
			SaveDataManager.Instance.updateScore(123, 11, 10, 12);
			SaveDataManager.Instance.save();
			folder = first.SaveFolder;
		}
		using Play again = new Play("en-US", folder);
		again.ToMenu();
		Assert.Contains("text TextScore: 123m\ntext TextTitle: Salty Shepherd\n", again.Shown);
	}

	[Fact]
	public void Run_CountsDownThenRunsAsTheDefaultRunner()
	{
		using Play play = new Play();
		play.ToMenu();
		play.Do("click ButtonStart");
		List<string> counted = new List<string>();
		play.Until(() => {
			// Each label is recorded the first time it is seen, so the list gives the order the
			// labels appeared in.
			counted.AddRange(new[] { "ImageLabelGame3", "ImageLabelGame2", "ImageLabelGame1", "ImageLabelGameGO" }.Where(l => Play.Visible(l) && !counted.Contains(l)));
			return counted.Count == 4;
		}, 3);
		Assert.Equal(new[] { "ImageLabelGame3", "ImageLabelGame2", "ImageLabelGame1", "ImageLabelGameGO" }, counted);
		// A run starts at 10m/s. Each correct flick adds 1m/s, as the 11m/s in the flick test
		// shows.
		Assert.StartsWith("screens: Game\ntext TextGameScore: 0m\ntext TextGameSpeed: 10m/s\n", play.Shown);
		Assert.Contains("image ButtonGamePause", play.Shown);
		Assert.Contains("[sound] plays SE_START_ORE", play.Output);
		Assert.Contains("[sound] plays BGM_GAME (looping)", play.Output);
		Assert.NotNull(GameObject.Find("Character/stickman"));
		play.Until(() => play.Shown.Contains("image ImageLabelGameTapIcon0"), 3);
	}

	[Fact]
	public void UnlockedRunners_AreOfferedAndRunWithTheirOwnCameraAndVoice()
	{
		string folder;
		using (Play first = new Play()) {
			first.ToMenu();
			first.Do("click ButtonUnityChan");
			Assert.Contains("no active button named ButtonUnityChan", first.Output);
			SaveDataManager.Instance.gotAUnityChan = true;
			SaveDataManager.Instance.save();
			folder = first.SaveFolder;
		}
		using Play again = new Play("en-US", folder);
		again.ToMenu();
		Assert.Contains("image ButtonUnityChan", again.Shown);
		Assert.DoesNotContain("image ButtonChichimo", again.Shown);
		again.Run("ButtonUnityChan");
		Assert.Contains("[sound] plays SE_START_UNITY", again.Output);
		Assert.NotNull(GameObject.Find("Character/UnityChan"));
		// GameObject.Find skips inactive objects, and only the chosen runner is left active.
		Assert.Null(GameObject.Find("Character/stickman"));
		Assert.Equal(70, Play.Get<Camera>("Main Camera").fieldOfView);
	}

	[Fact]
	public void Flicks_ScoreInTheArrowsDirectionAndAWrongOneEndsTheRun()
	{
		using Play play = new Play();
		play.ToMenu();
		play.Run();
		play.FlickAt(0);
		Assert.True(Play.Visible("ImageLabelGameSRank") || Play.Visible("ImageLabelGameARank"));
		Assert.Contains("text TextGameCombo: 1\n", play.Shown);
		Assert.Contains("text TextGameSpeed: 11m/s\n", play.Shown);
		play.FlickAt(0, wrong: true);
		Assert.Contains("[screenshot] saved " + Path.Combine(play.SaveFolder, "image.png"), play.Output);
		Assert.True(File.Exists(Path.Combine(play.SaveFolder, "image.png")));
		play.Do("wait 0.1");
		Assert.DoesNotContain("ButtonGamePause", play.Shown);
	}

	[Fact]
	public void Fever_StartsOnAFullMeterAndPaysForSwipesThenEnds()
	{
		using Play play = new Play();
		play.ToMenu();
		play.Run();
		void ToFever() {
			// Up to 30 correct flicks, stopping as soon as the fever label shows.
			for (int i = 0; i < 30 && !Play.Visible("ImageLabelGameFever"); i++) {
				play.FlickAt(0);
				play.Do("wait 0.1");
			}
		}
		ToFever();
		Assert.Contains("[sound] plays BGM_FEVER (looping)", play.Output);
		Assert.True(Play.Get<ParticleSystem>("CharacterFeverEffect").isPlaying);
		Assert.Equal(GARNETORTap.MODE.TAP_AND_FLICK, GARNETORTap.Instance.TapMode);
		int before = int.Parse(Play.Get<Text>("TextGameScore").text.TrimEnd('m'));
		play.Do("flick up");
		// One swipe in fever shows two +5m texts, so the score rises by at least 2 × 5 = 10.
		Assert.Contains("text TextGameAddMileage 0: +5m\ntext TextGameAddMileage 1: +5m\n", play.Shown);
		Assert.True(int.Parse(Play.Get<Text>("TextGameScore").text.TrimEnd('m')) >= before + 10);
		play.Do("wait 5");
		Assert.False(Play.Visible("ImageLabelGameFever"));
		Assert.EndsWith("[sound] plays BGM_GAME (looping)", play.Output.Split('\n').Last(l => l.Contains("plays BGM")));
		Assert.Equal(GARNETORTap.MODE.FLICK, GARNETORTap.Instance.TapMode);
		// A retry from the pause screen during fever starts a normal run.
		ToFever();
		play.Do("click ButtonGamePause", "click ButtonPauseRetry", "wait 0.3");
		Assert.False(Play.Visible("ImageLabelGameIntensiveLine"));
		Assert.False(Play.Get<ParticleSystem>("CharacterFeverEffect").isPlaying);
		Assert.Equal("10m/s", Play.Get<Text>("TextGameSpeed").text);
	}

	[Theory]
	[InlineData("en-US", "Clear100m")]
	[InlineData("ja-JP", "100m突破")]
	public void Milestones_ShowANoticeAtEachNewHundredMetres(string language, string notice)
	{
		using Play play = new Play(language);
		play.ToMenu();
		play.Run();
		Text score = Play.Get<Text>("TextGameScore");
		// Transform.FindChild reaches the text even while it is inactive, which GameObject.Find
		// would not.
		Text noticeText = GameObject.Find("Game").transform.FindChild("TextGameOver").GetComponent<Text>();
		// The notice stays empty up to 100m and appears only after the score passes it.
		while (int.Parse(score.text.TrimEnd('m')) <= 100) {
			Assert.Equal("", noticeText.text);
			play.FlickAt(0);
		}
		play.Do("wait 0.1");
		Assert.Equal(notice, noticeText.text);
	}

	[Fact]
	public void GameOver_FallsSlowsSavesPostsAndUnlocksThenOpensTheResults()
	{
		using Play play = new Play();
		play.ToMenu();
		play.Run();
		// The player record is read, changed and written back. The new mileage holds whether the
		// field holds a value or a reference.
		FieldInfo field = typeof(ORDGameController).GetField("m_Player", BindingFlags.NonPublic | BindingFlags.Instance);
		object player = field.GetValue(ORDGameController.Instance);
		player.GetType().GetField("nMileage").SetValue(player, 2100.0);
		field.SetValue(ORDGameController.Instance, player);
		play.Lose();
		Assert.Equal(Animator.StringToHash("Do FallDown"), Play.Get<Animator>("Character/stickman").GetCurrentAnimatorStateInfo(0).shortNameHash);
		Assert.Contains("[sound] plays SE_GET", play.Output);
		// The mileage is set to 2100 just before losing, so it ends between 2100 and 2199 and the
		// board gets a four-digit score starting with 21.
		Assert.Matches(@"\[leaderboard\] board 1670 gets score 21\d\d", play.Output);
		Assert.True(SaveDataManager.Instance.gotAImagawasan);
		Assert.Contains("\"GotImagawasan\":true", play.Saved);
		Assert.InRange(SaveDataManager.Instance.highScore, 2100, 2199);
		play.Do("wait 0.5");
		Assert.DoesNotContain("ImageLabelGameTapSkip", play.Shown);
		play.Do("wait 0.9");
		// Between 1.4 s after losing and the skip prompt, the background does not turn.
		float angle = Background();
		play.Until(() => play.Shown.Contains("ImageLabelGameTapSkip"), 1);
		Assert.Equal(angle, Background());
		play.Do("tap", "wait 0.3");
		Assert.Contains("[sound] plays SE_CHEER", play.Output);
		Assert.Contains("screens: Result, ResultRecord\ntext TextResultORDScore: 21", play.Shown);
		Assert.Contains("text TextResultORDTitle: Salty Knuckle\n", play.Shown);
	}

	// The background's turn about its X axis, in degrees.
	private static float Background()
	{
		Vector3 forward = GameObject.Find("BG").transform.rotation * new Vector3(0, 0, 1);
		// The result lies between -180 and 180. For example, a 90° turn about X sends forward to
		// (0, -1, 0), and Atan2(1, 0) gives 90.
		return Mathf.Atan2(-forward.y, forward.z) * Mathf.Rad2Deg;
	}

	[Fact]
	public void Results_OfferRetryMenuAndRankingsUnderABanner()
	{
		using Play play = new Play();
		play.ToResults();
		Assert.StartsWith("screens: Result, ResultRecord\ntext TextResultORDScore: ", play.Shown);
		Assert.Contains("[ad] AdMob banner shown at the Bottom\n[sound] plays SE_GAMEOVER\n", play.Output);
		play.Do("click ButtonResultRank");
		Assert.EndsWith("[leaderboard] leaderboard view opened\n", play.Output);
		play.Do("click ButtonResultRetry", "wait 0.5");
		Assert.StartsWith("screens: Game\n", play.Shown);
		Assert.True(Play.Visible("ImageLabelGame2"));
		play.Lose();
		// Without a tap, the results come up within 4.3 s of losing.
		play.Do("wait 4.3", "click ButtonResultMenu", "wait 0.5");
		Assert.StartsWith("screens: Menu, MenuRecord\n", play.Shown);
		Assert.DoesNotContain("interstitial shown", play.Output);
		UnityEngine.Object.Destroy(MNZADManager.Instance);
		// Destroy takes effect at the end of the frame, so one frame must pass before the releases
		// show.
		play.Session.Frame();
		Assert.EndsWith("[ad] AdMob banner at the Top released\n[ad] AdMob banner at the Bottom released\n[ad] AdMob interstitial released\n", play.Output);
	}

	[Fact]
	public void Share_OpensTheShareSheetAndUnlocksUnityChanThirtySecondsLater()
	{
		using Play play = new Play();
		play.ToResults();
		play.Do("click ButtonResultTwitter");
		string image = Path.Combine(play.SaveFolder, "image.png");
		Assert.Matches("\\[share sheet\\] \"Let's measure your dynamic vision\\. [^\"]+\" http://games\\.example/\\S+ " + System.Text.RegularExpressions.Regex.Escape(image) + "\n", play.Output);
		Assert.True(File.Exists(image));
		// The unlock lands between 29 and 30.5 s after sharing.
		play.Do("wait 29");
		Assert.False(SaveDataManager.Instance.gotAUnityChan);
		play.Do("wait 1.5");
		Assert.Contains("[sound] plays SE_GET", play.Output);
		Assert.Contains("\"CotUnity-Chan\":true", play.Saved);
	}

	[Fact]
	public void Review_OpensTheStorePageAndUnlocksChichimoThirtySecondsLater()
	{
		using Play play = new Play();
		play.ToResults();
		play.Do("click ButtonResultReview");
		Assert.Matches(@"\[browser\] opens https://play\.google\.com/store/apps/details\?id=\S+&hl=en\n", play.Output);
		play.Do("wait 29");
		Assert.False(SaveDataManager.Instance.gotAChichimo);
		play.Do("wait 1.5");
		Assert.Contains("\"GotChichimo\":true", play.Saved);
		// Past 30 s of play the next results bring an interstitial, and not again within 90 s.
		for (int i = 0; i < 2; i++) {
			play.Do("click ButtonResultRetry", "wait 1.3");
			play.Lose();
			play.Do("wait 4.3");
		}
		Assert.Single(play.Output.Split('\n'), l => l == "[ad] AdMob interstitial shown");
	}

	[Fact]
	public void Pause_FreezesTheRunAndResumesRetriesOrLeaves()
	{
		using Play play = new Play();
		play.ToMenu();
		play.Run();
		play.Do("wait 2.3", "click ButtonGamePause");
		float time = Time.time;
		Vector3 arrow = GameObject.Find("ImageLabelGameTapIcon0").transform.position;
		play.Do("wait 0.5");
		// Time stands still while paused, and the arrow does not move.
		Assert.Equal(time, Time.time);
		Assert.Equal(arrow.y, GameObject.Find("ImageLabelGameTapIcon0").transform.position.y);
		Assert.StartsWith("screens: Game, Pause\n", play.Shown);
		Assert.Contains("[sound] plays SE_PUSH_BUTTON\n[ad] AdMob banner shown at the Top\n", play.Output);
		play.Do("click ButtonPauseLine");
		Assert.Matches("\\[share sheet\\] \"Let's measure your dynamic vision\\. [^\"]+\" http://apps\\.example/index\\.php ", play.Output);
		play.Do("click ButtonPauseClose", "wait 0.3");
		Assert.True(Time.time > time);
		Assert.StartsWith("screens: Game\n", play.Shown);
		play.Do("click ButtonGamePause", "click ButtonPauseRetry", "wait 0.3");
		Assert.Equal(1, Time.timeScale);
		Assert.True(Play.Visible("ImageLabelGame3"));
		play.Do("click ButtonGamePause", "click ButtonPauseMenu", "wait 0.5");
		Assert.StartsWith("screens: Menu, MenuRecord\n", play.Shown);
	}

	[Fact]
	public void Help_TurnsItsPagesWithFlicksAndClosesAfterItsFade()
	{
		using Play play = new Play();
		play.ToMenu();
		play.Do("click ButtonHelp", "wait 0.3", "click ButtonStart", "flick right", "wait 0.5");
		// P1 is still at the origin after the right flick, since there is no page before it.
		Assert.Contains("image ImageHelpP1 at (0, 0)\n", play.Shown);
		play.Do("flick left", "wait 0.5");
		// Each left flick slides the pages left by one page width.
		Assert.Contains("image ImageHelpP1 at (-853, 0)\nimage ImageHelpP2 at (0, 0)\n", play.Shown);
		play.Do("flick left", "wait 0.5", "flick left", "wait 0.5");
		Assert.Contains("image ImageHelpP4 at (0, 0)\n", play.Shown);
		play.Do("flick left", "wait 0.5");
		// A left flick on the last page closes Help only after its fade. It is still there at 0.5
		// s and gone by 1.2 s.
		Assert.StartsWith("screens: Menu, MenuRecord, Help\n", play.Shown);
		play.Do("wait 0.7");
		Assert.StartsWith("screens: Menu, MenuRecord\n", play.Shown);
		foreach (string close in new[] { "ButtonHelpClose", "PanelHelpBG" }) {
			play.Do("click ButtonHelp", "wait 0.3", "click " + close, "wait 1.2");
			Assert.StartsWith("screens: Menu, MenuRecord\n", play.Shown);
		}
	}

	[Fact]
	public void Rankings_OpenTheLeaderboardView()
	{
		using Play play = new Play();
		play.ToMenu();
		play.Do("click ButtonRank");
		Assert.EndsWith("[sound] plays SE_PUSH_BUTTON\n[leaderboard] leaderboard view opened\n", play.Output);
	}

	[Fact]
	public void MoreApps_OpensTheWebViewUntilItsCloseButton()
	{
		using Play play = new Play();
		play.ToMenu();
		play.Do("click ButtonApps", "wait 0.3");
		Assert.Contains("[web page] http://apps.example/moreApps/index.php shown", play.Output);
		Assert.StartsWith("screens: Menu, MenuRecord, WebView\n", play.Shown);
		play.Do("click ButtonWebViewClose", "wait 0.3");
		Assert.Contains("[web page] http://apps.example/moreApps/index.php hidden", play.Output);
		Assert.StartsWith("screens: Menu, MenuRecord\n", play.Shown);
	}

	[Fact]
	public void SaveAndLoad_KeepTheRecordUnlocksHelpFlagAndPlayTimeOverARestart()
	{
		string folder;
		using (Play first = new Play()) {
			first.ToMenu();
			SaveDataManager.Instance.updateScore(150, 7, 15, 16);
			SaveDataManager.Instance.gotAChichimo = true;
			SaveDataManager.Instance.dispedHelp = true;
			SaveDataManager.Instance.totalTime = 100;
			first.Do("quit");
			folder = first.SaveFolder;
		}
		using Play again = new Play("en-US", folder);
		SaveDataManager save = SaveDataManager.Instance;
		// totalTime was set to 100 and grows by the 2 to 4 s the first run played before quitting.
		Assert.Equal((150, 15, 16, true, false, true), (save.highScore, save.class1(), save.class2(), save.gotAChichimo, save.gotAUnityChan, save.dispedHelp));
		Assert.InRange(save.totalTime, 102, 104);
		Assert.Contains("\"MaxCombo\":7", again.Saved);
		again.ToMenu();
		Assert.Contains("text TextScore: 150m", again.Shown);
		Assert.Contains("image ButtonChichimo", again.Shown);
	}

	[Theory]
	[InlineData("ja-JP", "ja", "腐った肉塊(級外)", "[ad] nend banner NendBannerHeader shown", "hl=ja", "君の動体視力を")]
	[InlineData("zh-CN", "zh", "烂的肉片(級外)", "[ad] AdMob banner shown at the Top", "hl=en", "让我们来衡量")]
	[InlineData("fr-FR", "en", "Rotten Knuckle", "[ad] AdMob banner shown at the Top", "hl=en", "Let's measure")]
	public void Languages_PickTexturesTitlesAdsStoreAndShareMessage(string culture, string textures, string title, string banner, string store, string message)
	{
		using Play play = new Play(culture);
		// French has no textures of its own and falls back to English. Chinese has its own
		// textures but gets the English store page.
		Assert.Equal(("ord_gui_" + textures, "ord_help_" + textures), (Common.Instance.guiTex.name, Common.Instance.helpTex.name));
		play.ToMenu();
		Assert.Contains("text TextTitle: " + title + "\n", play.Shown);
		Assert.Contains(banner, play.Output);
		play.Run();
		play.Do("click ButtonGamePause", "click ButtonPauseReview", "click ButtonPauseFacebook");
		Assert.Matches(@"\[browser\] opens \S+&" + store + "\n", play.Output);
		Assert.Contains("[share sheet] \"" + message, play.Output);
	}

	[Fact]
	public void Scenery_TurnsWithTheRunsSpeedScrollsAndChangesTheSkysColour()
	{
		using Play play = new Play();
		Transform[] plants = Enumerable.Range(0, 8).Select(i => GameObject.Find("Plants/Plant" + i).transform).ToArray();
		Assert.All(plants, p => Assert.InRange(p.position.x, -30, 30));
		// The plants are not all at one x, so they were spread out rather than left in place.
		Assert.True(plants.Select(p => p.position.x).Distinct().Count() > 1);
		play.ToMenu();
		float city = GameObject.Find("CitySharrow0").transform.position.x, ground = GameObject.Find("GroundPiece0").transform.position.x;
		Color fog = RenderSettings.fogColor;
		float walking = Background();
		play.Do("wait 1");
		walking = Mathf.Abs(Background() - walking);
		Assert.NotEqual(city, GameObject.Find("CitySharrow0").transform.position.x);
		Assert.NotEqual(ground, GameObject.Find("GroundPiece0").transform.position.x);
		Assert.NotEqual(fog, RenderSettings.fogColor);
		Assert.Equal(Play.Get<Camera>("Main Camera").backgroundColor, RenderSettings.fogColor);
		Assert.InRange(Play.Get<Light>("Sun").intensity, 0, 1);
		play.Run();
		float running = Background();
		play.Do("wait 1");
		// While running, the background turns more than five times as fast as on the menu.
		Assert.True(Mathf.Abs(Background() - running) > 5 * walking);
	}
}
