// The host's part of a Unity player: builds the game's scene in code, with blank placeholder art,
// in the order in which each script finds what it needs at Awake and Start. The tests use it too.
using System;
using UnityEngine;

public static class Scene
{
	public static void Build(string prefsPath)
	{
		// The path has to be set before Host.Reset, because Reset reloads the saved values from
		// this file.
		PlayerPrefs.path = prefsPath;
		Host.Reset();
		// At this size, with the camera's orthographic size of 5, one world unit is 960 / (2 × 5)
		// = 96 pixels, and the world origin falls at screen point (270, 480).
		Screen.width = 540;
		Screen.height = 960;

		GameObject camera = Make("camera", 0f, 0f, null);
		// Camera.main finds the camera by this tag, and Shown, On and the screen-to-world helpers
		// all go through Camera.main.
		camera.tag = "MainCamera";
		camera.transform.position = new Vector3(0f, 0f, -10f);
		camera.AddComponent<Camera>();
		camera.AddComponent<PixelPerfect>().correctCamera = true;

		foreach (string sound in new string[] { "click", "end", "music" })
			Make(sound, 0f, 0f, null).AddComponent<AudioSource>().playOnAwake = sound == "music";
		Make("poofSound", 0f, 0f, Make("poof", 0f, 0f, null).AddComponent<PoofSoundMgr>().transform).AddComponent<AudioSource>();

		GameObject pointUp = Make("pointUp", 0f, 0f, null);
		pointUp.AddComponent<TextMesh>().text = "+1";
		// Its alpha of 0 keeps it out of Print, because Shown needs an alpha above 0.05.
		pointUp.AddComponent<MeshRenderer>().material.color = new Color(1f, 1f, 1f, 0f);

		GameObject points = Make("points", 0f, 1.3f, null);
		TextPrinter printer = points.AddComponent<TextPrinter>();
		printer.templates = new Sprite[10];
		// Each template's name carries a digit's character code: for i = 7 the name is "alpha_55",
		// and Print cuts the six-character prefix and casts 55 back to '7'.
		for (int i = 0; i < 10; i++) printer.templates[i] = new Sprite("alpha_" + (48 + i), 8f, 12f);
		// The score's glyphs are children of points; Print reads them as the score and leaves them
		// out of the sprite list.
		Sprite(Make("glyph", 0f, 0f, points.transform), printer.templates[0]);
		points.AddComponent<PointsLogic>();
		points.AddComponent<TextManager>();

		GameObject progress = Make("progress", 0f, 1.48f, null);
		progress.AddComponent<ProgressLogic>();
		progress.AddComponent<TextManager>();
		// A 160 × 8 pixel placeholder is 1.6 × 0.08 units, and Print reports its x scale as the
		// time bar's percentage.
		Sprite(Make("bar", 0f, 0f, progress.transform), new Sprite("bar", 160f, 8f));

		GameObject shuffler = Make("shuffler", 0f, 0f, null);
		shuffler.AddComponent<ShufflerLogic>();
		shuffler.AddComponent<Floating>().randomizeAngle = true;
		shuffler.AddComponent<Collider2D>();
		Sprite(Make("body", 0f, -0.1f, shuffler.transform), null);
		// A null sprite gives a 32 × 32 placeholder named after its object, so this one prints as
		// 0003_Head.
		Sprite(Make("0003_Head", 0f, 0f, Make("head", 0f, 0.1f, shuffler.transform).transform), null);

		Text("highScore", 0f, 0.5f, "", TextManager.TransitionType.FADE_IN_OUT);
		GameObject change = Text("changeBtn", 0f, -0.7f, "Change", TextManager.TransitionType.SPRING_FROM_RIGHT);
		change.AddComponent<Collider2D>();
		OnChangePress changer = change.AddComponent<OnChangePress>();
		// The names, heads, bodies, locked sprites and offsets are parallel arrays of four,
		// indexed by character.
		changer.charactersNames = new string[] { "Pip", "Bo", "Kit", "Zed" };
		changer.charactersHeads = new Sprite[4];
		changer.charactersBodies = new Sprite[4];
		changer.charactersDisabled = new Sprite[4];
		changer.charactersOffsets = new Vector2[4];
		for (int i = 0; i < 4; i++)
		{
			changer.charactersHeads[i] = new Sprite("head" + i, 32f, 32f);
			changer.charactersBodies[i] = new Sprite("body" + i, 32f, 40f);
			changer.charactersDisabled[i] = new Sprite("locked" + i, 32f, 32f);
			// The offsets rise by 0.01 per character: character 3 gets y = 0.1 + 0.03 = 0.13.
			changer.charactersOffsets[i] = new Vector2(0f, 0.1f + 0.01f * i);
		}
		Sprite(Make("changeIcon", 0f, 0f, change.transform), null).AddComponent<AlignToRight>();

		GameObject play = Text("playBtn", 0f, -0.3f, "Play", TextManager.TransitionType.SPRING_FROM_LEFT);
		play.AddComponent<Collider2D>();
		play.AddComponent<OnPlayPress>();
		Text("scoreBtn", 0f, -1.0f, "Scores", TextManager.TransitionType.SPRING_FROM_LEFT).AddComponent<Collider2D>();

		GameObject title = Make("title", 0f, 1.0f, null);
		title.AddComponent<TextMesh>().text = "Tap & Float";
		title.AddComponent<MeshRenderer>();
		title.AddComponent<PixelPerfectText>();
		title.AddComponent<TextManager>().startClear = false;
		title.AddComponent<SubtitleLogic>();
		GameObject copyright = Make("copyright", 0f, 0f, null);
		copyright.AddComponent<SpriteToText>().position = new Vector2(0.5f, 0.08f);
		copyright.GetComponent<SpriteToText>().once = true;
		Text(copyright, "", TextManager.TransitionType.FADE_IN_OUT);
		copyright.AddComponent<CopyrightLogic>();

		Text("howTo", 0f, -0.6f, "Tap the floater!\nKeep tapping before time runs out", TextManager.TransitionType.FADE_IN_OUT);
		Text("gameover", 0f, 0.8f, "Game Over", TextManager.TransitionType.SPRING_FROM_UP);
		Text("levelUp", 0f, 0.6f, "", TextManager.TransitionType.FADE_IN_OUT);
		GameObject rate = Make("rateBtn", 0f, 0f, null);
		SpriteAlign align = rate.AddComponent<SpriteAlign>();
		align.position = new Vector2(0.25f, 0.1f);
		align.updateConstantly = true;
		// This is the TextManager that the overload returns, on the same object as the
		// SpriteAlign.
		Text(rate, "Rate", TextManager.TransitionType.SPRING_FROM_DOWN).isSpriteToText = true;
		rate.AddComponent<Collider2D>();
		GameObject share = Text("shareBtn", 0f, -1.3f, "Share", TextManager.TransitionType.SPRING_FROM_DOWN);
		share.AddComponent<Collider2D>();
		share.AddComponent<OnTwitter>();
		Text("gamesBtn", 0.5f, -1.3f, "Games", TextManager.TransitionType.SPRING_FROM_DOWN).AddComponent<Collider2D>();

		// y = -5 maps to screen y = -5 × 96 + 480 = 0, the bottom edge.
		GameObject puff = Sprite(Make("puff", 0f, -5f, null), null);
		// The puff is the template handed to SplashMgr; with its renderer disabled, Print never
		// lists it.
		puff.GetComponent<SpriteRenderer>().enabled = false;
		puff.AddComponent<SplashLogic>();
		SplashMgr splash = Make("splash", 0f, 0f, null).AddComponent<SplashMgr>();
		splash.dymTemplate = puff;
		splash.dymTemplates = new Sprite[] { new Sprite("puff0", 16f, 16f), new Sprite("puff1", 12f, 12f) };

		Make("ads", 0f, 0f, null).AddComponent<Ads>().useBanners = true;
		Make("stats", 0f, 0f, null).AddComponent<StatsMgr>();
		Make("level", 0f, 0f, null).AddComponent<LevelMgr>();
		// These object names must match the ones MyMgr looks up.
		Make("gameplay", 0f, 0f, null).AddComponent<GameplayLogic>();

		// OnOffSwitcher keeps its state in the saved values under the object's name, so
		// "musicSwitch" and "soundSwitch" are also the file's keys.
		GameObject music = Switch<OnMusic>("musicSwitch");
		SideAlign side = music.AddComponent<SideAlign>();
		side.positionX = 0.1f;
		side.ySide = SideAlign.AlignYSide.TOP;
		side.positionY = 0.05f;
		PixelAlign pixel = Switch<OnSoundFX>("soundSwitch").AddComponent<PixelAlign>();
		pixel.metrics = PixelAlign.Metrics.VIEWPORT;
		pixel.position = new Vector2(0.25f, 0.95f);

		// StartScene comes last, so it wakes every object made above, in the order they were made.
		Host.StartScene();
	}

	private static GameObject Make(string name, float x, float y, Transform parent)
	{
		GameObject go = new GameObject(name);
		// The parent is set before localPosition, so x and y are taken relative to the parent.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, 0f);
		return go;
	}

	private static GameObject Sprite(GameObject go, Sprite sprite)
	{
		go.AddComponent<SpriteRenderer>().sprite = sprite ?? new Sprite(go.name, 32f, 32f);
		return go;
	}

	private static GameObject Text(string name, float x, float y, string text, TextManager.TransitionType transition)
	{
		GameObject go = Make(name, x, y, null);
		Text(go, text, transition);
		return go;
	}

	/// <summary>
	/// This overload fills an existing object, so a text can share an object with other components.
	/// </summary>
	private static TextManager Text(GameObject go, string text, TextManager.TransitionType transition)
	{
		go.AddComponent<TextMesh>().text = text;
		go.AddComponent<MeshRenderer>();
		TextManager manager = go.AddComponent<TextManager>();
		manager.transitions = transition;
		return manager;
	}

	/// <summary>
	/// T must derive from OnOffSwitcher, since the on and off sprites are set on it.
	/// </summary>
	private static GameObject Switch<T>(string name) where T : OnOffSwitcher, new()
	{
		GameObject go = Sprite(Make(name, 0f, 0f, null), null);
		go.AddComponent<Collider2D>();
		T switcher = go.AddComponent<T>();
		switcher.onSprite = new Sprite(name + "On", 16f, 16f);
		switcher.offSprite = new Sprite(name + "Off", 16f, 16f);
		return go;
	}

	/// <summary>What a player would see and hear: each visible text on screen with its words, each other sprite, the score, the time bar and the music.</summary>
	public static void Print()
	{
		// Newlines are printed as " / " so each text stays on one output line.
		foreach (TextMesh text in UnityEngine.Object.FindObjectsOfType<TextMesh>())
			if (Shown(text.renderer, text.transform) && !string.IsNullOrEmpty(text.text))
				Console.WriteLine("  \"" + text.text.Replace("\n", " / ") + "\" at " + On(text.transform));
		TextPrinter score = UnityEngine.Object.FindObjectOfType<TextPrinter>();
		foreach (SpriteRenderer sprite in UnityEngine.Object.FindObjectsOfType<SpriteRenderer>())
			if (Shown(sprite, sprite.transform) && sprite.name != "bar" && sprite.transform.parent != score.transform)
				Console.WriteLine("  sprite " + sprite.sprite.name + " at " + On(sprite.transform));
		string digits = "";
		foreach (SpriteRenderer glyph in score.GetComponentsInChildren<SpriteRenderer>())
			if (Shown(glyph, glyph.transform)) digits += (char)int.Parse(glyph.sprite.name.Substring(6));
		if (digits != "") Console.WriteLine("  score " + digits + " at " + On(score.transform));
		SpriteRenderer bar = MyMono.Find<SpriteRenderer>("bar");
		// A local x scale of 0.5 prints as 50%.
		if (Shown(bar, bar.transform)) Console.WriteLine("  time bar " + Mathf.RoundToInt(bar.transform.localScale.x * 100) + "% at " + On(bar.transform));
		Console.WriteLine(MyMono.Find<AudioSource>("music").mute ? "  music muted" : "  music heard");
	}

	private static bool Shown(Renderer renderer, Transform at)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(at.position);
		SpriteRenderer sprite = renderer as SpriteRenderer;
		// Visibility needs three things: an enabled renderer, material alpha times any sprite
		// color alpha above 0.05, and the screen point inside [0, width] × [0, height], edges
		// included. For example, alpha 0.2 × 0.2 = 0.04 counts as hidden.
		return renderer.enabled && renderer.material.color.a * (sprite != null ? sprite.color.a : 1f) > 0.05f && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height;
	}

	private static string On(Transform at)
	{
		Vector3 p = Camera.main.WorldToScreenPoint(at.position);
		// For example, a transform at world (0, 1.3) prints as (270, 605), since 1.3 × 96 + 480 =
		// 604.8.
		return "(" + Mathf.RoundToInt(p.x) + ", " + Mathf.RoundToInt(p.y) + ")";
	}
}
