// The scene, built in code as the engine's scene file would hold it: every object, child and component
// the game's scripts look up, with their public fields wired. Each root is built asleep and woken in
// the order the scripts' Awake needs, MainManager last. The player and the tests both start here.
using System;
using System.Linq;
using NendUnityPlugin.AD;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public static class GameScene
{
	/// <summary>
	/// Each array is a set of component types that UI adds, in this order, to each object it makes;
	/// the same set is reused for many objects.
	/// </summary>
	private static readonly Type[] IMAGE = { typeof(Image) };
	private static readonly Type[] TEXT = { typeof(Text) };
	/// <summary>
	/// Session's Click finds buttons by this script and the object's name, so every pressable
	/// object carries GARNETORButton.
	/// </summary>
	private static readonly Type[] BUTTON = { typeof(Image), typeof(GARNETORButton) };
	/// <summary>
	/// GARNETORScreenFader reads the Animator beside it in its Awake, so a label carries both.
	/// </summary>
	private static readonly Type[] LABEL = { typeof(Image), typeof(Animator), typeof(GARNETORScreenFader) };
	/// <summary>
	/// GARNETORFadeAndScaleUIImage fetches a Graphic in Awake, which Image and Text both are, so
	/// the same script fades image labels and text labels.
	/// </summary>
	private static readonly Type[] FADING_IMAGE = { typeof(Image), typeof(GARNETORFadeAndScaleUIImage) };
	private static readonly Type[] FADING_TEXT = { typeof(Text), typeof(GARNETORFadeAndScaleUIImage) };

	/// <summary>
	/// Every object is made under a root that starts inactive, so no Awake runs while parts are
	/// added and fields are wired; the Awakes run only in the activation loop at the end.
	/// </summary>
	public static void Build()
	{
		// The framework and Common first: the screens' Awake asks them for language and textures,
		// and SaveDataManager loads the save the menu shows.
		GameObject managers = Root("Managers", typeof(GARNETORTimer), typeof(GARNETORCommon), typeof(Common), typeof(GARNETORTap), typeof(GARNETORWebviewWrapper));
		// The clip arrays are filled before the root wakes; PlayBGM and PlaySE index them by
		// Common's numbers.
		GARNETORSoundManager sound = managers.AddComponent<GARNETORSoundManager>();
		sound.BGM = Clips("BGM_");
		sound.SE = Clips("SE_");
		// Each banner field gets its own child object, so each NendAdBanner prints its own name
		// when shown or hidden.
		MNZADManager ads = managers.AddComponent<MNZADManager>();
		ads.NedBannerHeader = Child(managers, "NendBannerHeader", typeof(NendAdBanner));
		ads.NedBannerFooter = Child(managers, "NendBannerFooter", typeof(NendAdBanner));
		managers.AddComponent<SaveDataManager>();
		// Help's Tweener field gets this object further down.
		GameObject tweener = Child(managers, "Tweener", typeof(GARNETORTween));

		// GARNETORCameraManager takes the Camera beside it in Awake, and FOV_SCALE reads that
		// camera's field of view.
		GameObject camera = Root("Main Camera", typeof(Camera), typeof(GARNETORCameraManager), typeof(GARNETORJitterMotion), typeof(DepthOfFieldDeprecated));
		camera.transform.position = new Vector3(0, 5, -20);

		GameObject world = Root("World");
		GARNETORRotateBGAndLight sky = Child(world, "Sky", typeof(GARNETORRotateBGAndLight)).GetComponent<GARNETORRotateBGAndLight>();
		sky.ForceVec = new Vector3(0, 0, 0.05f);
		sky.LightOfSun = Child(world, "Sun", typeof(Light)).GetComponent<Light>();
		Child(world, "BG", typeof(ORDRotateBG));
		ORDScrollBG city = Child(world, "City", typeof(ORDScrollBG)).GetComponent<ORDScrollBG>();
		// Children names its objects with an index, so this makes CityDeep0 and CityDeep1.
		city.m_BGCityDeep = Children(city.gameObject, "CityDeep", 2);
		city.m_BGCityMiddle = Children(city.gameObject, "CityMiddle", 2);
		city.m_BGCitySharrow = Children(city.gameObject, "CitySharrow", 2);
		ORDScrollGround ground = Child(world, "Ground", typeof(ORDScrollGround)).GetComponent<ORDScrollGround>();
		// The two ground pieces are each scaled 40 by 40 across X and Z.
		ground.m_Ground = Children(ground.gameObject, "GroundPiece", 2);
		foreach (GameObject piece in ground.m_Ground) {
			piece.transform.localScale = new Vector3(40, 1, 40);
		}
		ORDPlantSetter plants = Child(world, "Plants", typeof(ORDPlantSetter)).GetComponent<ORDPlantSetter>();
		// This makes eight children, Plant0 to Plant7.
		plants.Plants = Children(plants.gameObject, "Plant", 8);
		plants.XRange = 30;

		// ORDGameController finds the runners by path while they are still active.
		GameObject characters = Root("Character");
		// Each runner is a child of Character with the same Animator and ORDCastStateMachine pair.
		foreach (string runner in new[] { "stickman", "chichimo", "UnityChan", "Imagawasan" }) {
			Child(characters, runner, typeof(Animator), typeof(ORDCastStateMachine));
		}

		GameObject canvas = Root("Canvas");

		// A screen made with no components is only a RectTransform holder. The order of the
		// screens under the canvas is the order Session's Covered uses: a later sibling is drawn
		// above an earlier one.
		GameObject title = UI(canvas, "Title");
		UIs(title, LABEL, "PanelBG", "ImageLogo", "PanelFade");
		// The panel is stretched to the screen size, so while it is visible Covered treats screens
		// beneath the title as hidden.
		FullScreen(title, "PanelBG");
		UI(title, "ButtonChichimoHidden", BUTTON);
		title.AddComponent<TitleController>().SojournTime = 1.5f;

		GameObject menu = UI(canvas, "Menu");
		UIs(menu, BUTTON, "ButtonStart", "ButtonRank", "ButtonHelp", "ButtonApps");
		UI(menu, "PanelFade", LABEL);
		Add(menu, typeof(MenuController), typeof(MenuSpriteSetter));

		GameObject menuRecord = UI(canvas, "MenuRecord");
		UIs(menuRecord, BUTTON, "ButtonUnityChan", "ButtonChichimo", "ButtonImagawasan");
		UIs(menuRecord, TEXT, "TextScore", "TextTitle");
		UIs(menuRecord, LABEL, "ImageLabelHighestMileage", "ImageLabelTitle", "ImageLabelDefecate", "ImageLabelLogo");
		// ORDMenuController is given the Camera component from the main camera object.
		menuRecord.AddComponent<ORDMenuController>().m_MainCamera = camera.GetComponent<Camera>();
		menuRecord.AddComponent<ORDMenuSpriteSetter>();

		GameObject game = UI(canvas, "Game");
		// UI makes the GameStart, Game and GameFinish folders on first use and finds them again on
		// later paths, so labels that share a folder share one parent.
		UIs(game, FADING_IMAGE, "GameStart/ImageLabelGame3", "GameStart/ImageLabelGame2", "GameStart/ImageLabelGame1", "GameStart/ImageLabelGameGO",
			"Game/ImageLabelGameSRank", "Game/ImageLabelGameARank", "Game/ImageLabelGameBRank", "Game/ImageLabelGameCRank", "Game/ImageLabelGameCombo",
			"GameFinish/ImageLabelGameThankyou");
		UIs(game, IMAGE, "GameStart/ImageLabelGameKeepATap", "GameStart/ImageLabelGameTap", "GameStart/ImageLabelGameDescriptionTap",
			"Game/ImageLabelGameTapIconFlick", "Game/ImageLabelGameTapIconTap", "Game/ImageLabelGameFever", "Game/ImageLabelGameTarget",
			"GameFinish/ImageLabelGameTapSkip", "PanelGameMeter", "ImageLabelGameMeter", "ImageLabelGameSpeed", "GameCommon/ImageLabelGameIntensiveLine");
		// No script shows these how-to pictures; the scene keeps them hidden.
		foreach (string hint in new[] { "GameStart/ImageLabelGameKeepATap", "GameStart/ImageLabelGameTap", "GameStart/ImageLabelGameDescriptionTap", "Game/ImageLabelGameTapIconFlick", "Game/ImageLabelGameTapIconTap" }) {
			// FindChild takes the same slash paths, reaching through the folders UI made.
			game.transform.FindChild(hint).gameObject.SetActive(false);
		}
		// This makes six icons, ImageLabelGameTapIcon0 to ImageLabelGameTapIcon5, each 128 by 128.
		for (int i = 0; i < 6; i++) {
			((RectTransform)UI(game, "Game/ImageLabelGameTapIcon" + i, IMAGE).transform).sizeDelta = new Vector2(128, 128);
		}
		UIs(game, FADING_TEXT, "TextGameOver", "Game/TextGameCombo");
		for (int i = 0; i < 5; i++) {
			// This makes five texts, from "Game/TextGameAddMileage 0" to "Game/TextGameAddMileage
			// 4", with a space before the number, and each starts as "+5m".
			UI(game, "Game/TextGameAddMileage " + i, FADING_TEXT).GetComponent<Text>().text = "+5m";
		}
		UIs(game, TEXT, "TextGameScore", "TextGameSpeed");
		UI(game, "ButtonGamePause", BUTTON);
		ORDGameController gameController = game.AddComponent<ORDGameController>();
		// UI returns the object it made, so the field holds the object that carries the Image and
		// MNZUIParticles.
		gameController.ImageGameTapIconHitEffect = UI(game, "ImageGameTapIconHitEffect", typeof(Image), typeof(MNZUIParticles));
		// Both fever particle systems live under World, not under the canvas.
		gameController.CharcterFeverEffect = Child(world, "CharacterFeverEffect", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		gameController.FeverEffect = Child(world, "FeverEffect", typeof(ParticleSystem)).GetComponent<ParticleSystem>();
		game.AddComponent<ORDGameSpriteSetter>();

		GameObject result = UI(canvas, "Result");
		UIs(result, LABEL, "PanelResultBG", "ImageLabelResultSNS", "ImageLabelResultReview");
		UIs(result, BUTTON, "ButtonResultRetry", "ButtonResultRank", "ButtonResultMenu", "ButtonResultFacebook", "ButtonResultTwitter", "ButtonResultLine", "ButtonResultReview");
		Add(result, typeof(ResultController), typeof(ResultSpriteSetter));

		GameObject resultRecord = UI(canvas, "ResultRecord");
		UIs(resultRecord, LABEL, "ImageLabelResultORDMileage", "ImageLabelResultORDHeaderTitle", "ImageLabelResultORDFooterTitle");
		UIs(resultRecord, TEXT, "TextResultORDScore", "TextResultORDTitle");
		UI(resultRecord, "PanelResultORDTitle", IMAGE);
		Add(resultRecord, typeof(ORDResultController), typeof(ORDResultSpriteSetter));

		GameObject pause = UI(canvas, "Pause");
		UIs(pause, LABEL, "ImageLabelPause", "ImageLabelPauseSNS", "ImageLabelPauseReview", "PanelPauseBG");
		UIs(pause, BUTTON, "ButtonPauseRetry", "ButtonPauseMenu", "ButtonPauseClose", "ButtonPauseFacebook", "ButtonPauseTwitter", "ButtonPauseLine", "ButtonPauseReview");
		Add(pause, typeof(PauseController), typeof(PauseSpriteSetter));
		FullScreen(pause, "PanelPauseBG");

		GameObject help = UI(canvas, "Help");
		UI(help, "ButtonHelpClose", BUTTON);
		UIs(help, LABEL, "ImageHelpP1", "ImageHelpP2", "ImageHelpP3", "ImageHelpP4");
		// This gives the panel LABEL's three types plus BUTTON without its first entry: Image,
		// Animator, GARNETORScreenFader and GARNETORButton, with Image added only once.
		UI(help, "PanelHelpBG", LABEL.Concat(BUTTON.Skip(1)).ToArray());
		help.AddComponent<HelpController>().Tweener = tweener;
		help.AddComponent<HelpSpriteSetter>();
		FullScreen(help, "PanelHelpBG");

		GameObject webView = UI(canvas, "WebView");
		UI(webView, "PanelWebViewBG", IMAGE);
		FullScreen(webView, "PanelWebViewBG");
		UI(webView, "ButtonWebViewClose", BUTTON);
		webView.AddComponent<WebViewController>();

		// MainManager gets its own root, which is last in the loop below, so it wakes after
		// everything it may look up.
		GameObject main = Root("MainManager", typeof(MainManager));
		// Activation runs in the array's order: managers, camera, world, characters, canvas, then
		// MainManager.
		foreach (GameObject root in new[] { managers, camera, world, characters, canvas, main }) {
			root.SetActive(true);
		}
		// The title is drawn over every screen. It moves on top only now, so it still wakes first.
		title.transform.SetAsLastSibling();
	}

	// The placeholder clips, one for each of Common's BGM_ or SE_ numbers.
	private static AudioClip[] Clips(string prefix)
	{
		// Reflection collects Common's constants whose names start with the prefix, then sorts
		// them by their int value so the clips follow the constants' numbering. Each clip is one
		// sample of one channel at 44100 Hz, named after its constant.
		return typeof(Common).GetFields().Where(f => f.IsLiteral && f.Name.StartsWith(prefix)).OrderBy(f => (int)f.GetValue(null))
			.Select(f => AudioClip.Create(f.Name, 1, 1, 44100, false)).ToArray();
	}

	// A panel the size of the screen: drawn over the screens beneath, it takes their presses.
	private static void FullScreen(GameObject screen, string panel)
	{
		((RectTransform)screen.transform.FindChild(panel)).sizeDelta = new Vector2(Screen.width, Screen.height);
	}

	/// <summary>
	/// The object is made inactive before any component is added, so its Awake, and that of every
	/// child later parented to it, waits for SetActive(true).
	/// </summary>
	private static GameObject Root(string name, params Type[] components)
	{
		GameObject root = new GameObject(name);
		root.SetActive(false);
		return Add(root, components);
	}

	/// <summary>
	/// The same object is returned, so Root, Child and UI can end with this call.
	/// </summary>
	private static GameObject Add(GameObject obj, params Type[] components)
	{
		foreach (Type type in components) {
			obj.AddComponent(type);
		}
		return obj;
	}

	/// <summary>
	/// A child has no active flag of its own set here; it stays asleep through its inactive root.
	/// </summary>
	private static GameObject Child(GameObject parent, string name, params Type[] components)
	{
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return Add(child, components);
	}

	/// <summary>
	/// No components are added; the callers fill in the objects' fields or scale themselves.
	/// </summary>
	private static GameObject[] Children(GameObject parent, string name, int count)
	{
		return Enumerable.Range(0, count).Select(i => Child(parent, name + i)).ToArray();
	}

	// A UI object at a path under the parent; the folders on the way are made as needed.
	private static GameObject UI(GameObject parent, string path, params Type[] components)
	{
		// For example, "Game/TextGameCombo" under game finds or makes Game, then makes
		// TextGameCombo beneath it.
		Transform at = parent.transform;
		foreach (string name in path.Split('/')) {
			Transform next = at.FindChild(name);
			if (next == null) {
				// New path parts get a RectTransform, which the sizeDelta casts in FullScreen and
				// the tap icons rely on.
				next = new GameObject(name, typeof(RectTransform)).transform;
				next.parent = at;
			}
			at = next;
		}
		// The components go onto whatever object ends the path, whether it was just made or found,
		// so calling again with the same path adds the components a second time.
		return Add(at.gameObject, components);
	}

	/// <summary>
	/// Every path gets the same component set.
	/// </summary>
	private static void UIs(GameObject parent, Type[] components, params string[] paths)
	{
		foreach (string path in paths) {
			UI(parent, path, components);
		}
	}
}
