/*
 * Checks the game's rules by calling the scene's own singletons inside a fresh Play: class and
 * title maths in Common, release classification in GARNETORTap, easing in GARNETORTween,
 * best-result keeping in SaveDataManager, and rank judging during a live run. Each test opens its
 * own Play in a using block, so the save folder, culture and console capture are set before any
 * singleton is read, and the console is restored afterwards.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules the jobs rest on, each read through the scene's own components.
public class RuleTests
{
	[Fact]
	public void Common_ClassesThresholdsClampTitlesAndAverageLevels()
	{
		using Play play = new Play();
		Common common = Common.Instance;
		// Higher inputs give lower classes, and the result is clamped: 199 and -5 both give 19.
		Assert.Equal((0, 8, 10, 19, 19), (common.getClass1(7000), common.getClass1(2500), common.getClass1(2000), common.getClass1(199), common.getClass1(-5)));
		Assert.Equal((8, 18, 19), (common.getClass2(25), common.getClass2(4), common.getClass2(1)));
		Assert.Equal("One and only Knuckle", common.makeTitle(-3, 40));
		Assert.Equal("7th dan", common.getLevel(3, 6));
	}

	[Fact]
	public void Tap_FlickModeFoldsEveryReleaseIntoFourDirections()
	{
		using Play play = new Play();
		GARNETORTap tap = GARNETORTap.Instance;
		tap.TapMode = GARNETORTap.MODE.FLICK;
		Vector2 o = Vector2.zero;
		// In flick mode even a 5-unit move is a flick, and no release comes back as a tap.
		Assert.Equal(GARNETORTap.TAP_TYPE.F_UP, tap._checkTapType(o, new Vector2(0, 5)));
		// On an exact diagonal the two sides differ: (100, 100) reads right, while (-100, 100)
		// reads up.
		Assert.Equal(GARNETORTap.TAP_TYPE.F_RIGHT, tap._checkTapType(o, new Vector2(100, 100)));
		Assert.Equal(GARNETORTap.TAP_TYPE.F_UP, tap._checkTapType(o, new Vector2(-100, 100)));
		// One unit decides it: (-100, -101) is down, but (-100, -99) is left.
		Assert.Equal(GARNETORTap.TAP_TYPE.F_DOWN, tap._checkTapType(o, new Vector2(-100, -101)));
		Assert.Equal(GARNETORTap.TAP_TYPE.F_LEFT, tap._checkTapType(o, new Vector2(-100, -99)));
		// A release with no movement at all still gets a direction.
		Assert.Equal(GARNETORTap.TAP_TYPE.F_RIGHT, tap._checkTapType(o, o));
	}

	[Fact]
	public void Tap_TapAndFlickModeTellsTapsFromEightDirections()
	{
		using Play play = new Play();
		GARNETORTap tap = GARNETORTap.Instance;
		tap.TapMode = GARNETORTap.MODE.TAP_AND_FLICK;
		Vector2 o = Vector2.zero;
		// (29, -29) is about 41 units long yet counts as a tap, while (30, 0) is a flick, so the
		// cut-off is not on straight-line length.
		Assert.Equal(GARNETORTap.TAP_TYPE.TAP, tap._checkTapType(o, new Vector2(29, -29)));
		Assert.Equal(GARNETORTap.TAP_TYPE.F_RIGHT, tap._checkTapType(o, new Vector2(30, 0)));
		Assert.Equal(GARNETORTap.TAP_TYPE.F_UP_RIGHT, tap._checkTapType(o, new Vector2(100, 100)));
		Assert.Equal(GARNETORTap.TAP_TYPE.F_UP, tap._checkTapType(o, new Vector2(0, 100)));
		Assert.Equal(GARNETORTap.TAP_TYPE.F_UP_LEFT, tap._checkTapType(o, new Vector2(-100, 100)));
		Assert.Equal(GARNETORTap.TAP_TYPE.F_LEFT, tap._checkTapType(o, new Vector2(-100, -1)));
		Assert.Equal(GARNETORTap.TAP_TYPE.F_DOWN_LEFT, tap._checkTapType(o, new Vector2(-100, -100)));
		Assert.Equal(GARNETORTap.TAP_TYPE.F_DOWN, tap._checkTapType(o, new Vector2(0, -100)));
		Assert.Equal(GARNETORTap.TAP_TYPE.F_DOWN_RIGHT, tap._checkTapType(o, new Vector2(100, -100)));
	}

	[Theory]
	[InlineData(GARNETORTween.EASING_TYPE.LINEAR, 1)]
	[InlineData(GARNETORTween.EASING_TYPE.IN_QUINT, 2)]
	[InlineData(GARNETORTween.EASING_TYPE.OUT_QUINT, 3)]
	public void Tween_EasesOnTheWallClockAndSnapsToItsTarget(GARNETORTween.EASING_TYPE easing, int power)
	{
		using Play play = new Play();
		play.Do("wait 0.1");
		// A clone of the scene's Tweener gives the test an instance of its own.
		GARNETORTween tween = ((GameObject)Object.Instantiate(GameObject.Find("Tweener"))).GetComponent<GARNETORTween>();
		// The expected value is worked out from measured timer time, not from the 0.2 s asked for.
		double start = GARNETORTimer.Instance.sec;
		tween.start(10, 110, 0.5, easing);
		Assert.Equal(10, tween.getResult());
		play.Do("wait 0.2");
		double t = (GARNETORTimer.Instance.sec - start) / 0.5;
		// For example, a measured t of 0.4 gives 10 + 100 × 0.4 = 50 on the linear curve.
		double eased = power == 1 ? t : power == 2 ? t * t : (t - 1) * (t - 1) * (t - 1) + 1;
		Assert.Equal(10 + 100 * eased, tween.getResult(), 0.001);
		Assert.False(tween.isFinished());
		play.Do("wait 0.4");
		// After about 0.6 s against a 0.5 s tween, the result is exactly 110, and the tween reads
		// finished and not started.
		Assert.Equal((110f, true, false), (tween.getResult(), tween.isFinished(), tween.isStarted()));
	}

	[Fact]
	public void Save_KeepsTheBestScoreAndComboAndTheLowestClasses()
	{
		using Play play = new Play();
		SaveDataManager save = SaveDataManager.Instance;
		// Only the first call returns true. The later calls still keep combo 9 and class 8, so
		// each field keeps its own best value.
		Assert.True(save.updateScore(100, 5, 10, 12));
		Assert.False(save.updateScore(100, 3, 12, 8));
		Assert.False(save.updateScore(90, 9, 11, 9));
		save.save();
		Assert.Contains("\"ScoreList\":100,\"MaxCombo\":9,\"Class1\":10,\"Class2\":8}", play.Saved);
		// The score submission goes to the captured console output.
		Assert.Contains("[leaderboard] board 1670 gets score 100\n", play.Output);
	}

	[Fact]
	public void Ranks_FollowTheArrowsDistanceAndMoveTheFeverMeter()
	{
		using Play play = new Play();
		play.ToMenu();
		play.Run();
		// The meter's x scale is its fill.
		Transform meter = GameObject.Find("PanelGameMeter").transform;
		(float at, string label, string speed, float fill)[] flicks = {
			(0, "ImageLabelGameSRank", "11m/s", 0.1f),
			(32, "ImageLabelGameARank", "12m/s", 0.15f),
			(72, "ImageLabelGameBRank", "10m/s", 0.16f),
			(150, "ImageLabelGameCRank", "10m/s", 0.11f),
		};
		// Flicks land further from the centre each time, so the rank falls from S to C. The fill
		// carries over between flicks: 0.1, then +0.05, +0.01, then −0.05.
		foreach (var flick in flicks) {
			play.FlickAt(flick.at);
			// This short wait lets the rank label and the meter update before they are read.
			play.Do("wait 0.05");
			Assert.True(Play.Visible(flick.label), flick.label);
			Assert.Equal(flick.speed, Play.Get<Text>("TextGameSpeed").text);
			Assert.Equal(flick.fill, meter.localScale.x, 0.001);
		}
	}
}
