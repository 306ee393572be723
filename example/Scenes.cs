/*
 * Builds each named scene by making its objects through Make and Add, which register them with the
 * player loop, and by wiring the scripts' fields to them. Program.Start hands Build to
 * Player.buildScene, and Player.Load calls it after clearing the old scene. Build indexes the
 * table directly, so a name missing from it throws, which is why Program.Run checks all before
 * loading. AddComponent sends Awake at once on an active object, so a script's Awake runs before
 * the builder fills its fields, while Start waits for the next frame, when every field is set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using EvmeTo;

/// <summary>
/// Builds each scene that the scripts load by name, as the engine would from the scene file: named
/// objects with the scripts and sprite renderers attached and their public fields set. Sprites that a
/// scene sets are named blank placeholders.
/// </summary>
public static class Scenes {
	public static Dictionary<string, Action> all = new Dictionary<string, Action> {
		["MainMenu"] = MainMenu,
		["Setting"] = Setting,
		["MapMenu"] = MapMenu,
		["GameOver"] = GameOver,
		["GameScreen"] = GameScreen
	};

	public static void Build (string name) {
		all [name] ();
	}

	static void MainMenu () {
		MainMenu menu = Add<MainMenu> ("MainMenu");
		menu.pkButtons = new [] { Add<PKButton> ("setting", "setting"), Add<PKButton> ("next", "next"), Add<PKButton> ("previous", "previous") };
		// The four characters, mrJump0 to mrJump3, start inactive, so none shows until one is
		// activated.
		menu.mrJumps = Enumerable.Range (0, 4).Select (i => Make ("mrJump" + i, "mrJump" + i, null, false)).ToArray ();
		menu.tapToPlay = Make ("tapToPlay", "tap to play");
		menu.lockObject = Make ("lock", "lock", null, false);
		// Added inactive, the label gets no Awake until it is activated.
		menu.unlockLabel = Add<LabelGui> ("unlockLabel", null, null, false);
		Add<Resolution> ("Resolution");
	}

	static void Setting () {
		Setting setting = Add<Setting> ("Setting");
		setting.pkButtons = new [] { "back", "sound", "music", "rate", "help" }.Select (n => Add<PKButton> (n, n)).ToArray ();
		setting.audioSprites = new [] { Placeholder ("sound on"), Placeholder ("music on"), Placeholder ("sound off"), Placeholder ("music off") };
		setting.helpObject = Make ("helpPanel", "help panel", null, false);
	}

	static void MapMenu () {
		MapMenu map = Add<MapMenu> ("MapMenu");
		map.backButton = Add<PKButton> ("back", "back");
		Transform panel = Add<Panel> ("Panel").transform;
		Transform[] levels = Enumerable.Range (1, 6).Select (n => Add<Item> ("level" + n, "level" + n, panel).transform).ToArray ();
		// Locks go on levels 2 to 6 only: i runs from 1 to 5 and levels[i] is level i+1, so level1
		// gets none.
		map.locks = Enumerable.Range (1, 5).Select (i => Make ("lock" + (i + 1), "lock", levels [i])).ToArray ();
		// One percent label per level, named percent1 to percent6 from the zero-based index.
		map.percentLabels = levels.Select ((level, i) => Add<LabelGui> ("percent" + (i + 1), null, level)).ToArray ();
		// The ad starts inactive, so its banner and close children stay inactive in the hierarchy
		// and get Awake only when myAd is activated.
		map.myAd = Add<MyAd> ("myAd", null, null, false);
		map.myAd.banner = Add<AdButton> ("banner", "", map.myAd.transform);
		map.myAd.close = Add<AdButton> ("close", "close", map.myAd.transform);
	}

	static void GameOver () {
		GameOver over = Add<GameOver> ("GameOver");
		over.pkButtons = new [] { Add<PKButton> ("menu", "menu"), Add<PKButton> ("retry", "retry"), Add<PKButton> ("share", "share") };
		over.scoreLabel = Add<LabelGui> ("scoreLabel");
		over.bestLabel = Add<LabelGui> ("bestLabel");
		over.percentLabel = Add<LabelGui> ("percentLabel");
		over.titleObject = Make ("title", "title lost");
		over.titleSprites = new [] { Placeholder ("title lost"), Placeholder ("title won") };
		over.buttonSprites = new [] { Placeholder ("retry"), Placeholder ("continue") };
		over.mrJumps = Enumerable.Range (0, 4).Select (i => Make ("mrJump" + i, "mrJump" + i, null, false).transform).ToArray ();
	}

	static void GameScreen () {
		Add<BGWater> ("bg", "").isBg = true;
		Add<BGWater> ("water", "");
	}

	/// <summary>
	/// A sprite name gives the object a SpriteRenderer with that placeholder; an empty one, a renderer
	/// whose sprite a script sets.
	/// </summary>
	static GameObject Make (string name, string sprite = null, Transform parent = null, bool active = true) {
		GameObject obj = new GameObject (name);
		// The parent is set before SetActive, so activeInHierarchy, which Awaken checks, already
		// reflects an inactive parent.
		obj.transform.parent = parent;
		if (sprite != null) {
			obj.AddComponent<SpriteRenderer> ().sprite = sprite == "" ? null : Placeholder (sprite);
		}
		obj.SetActive (active);
		return obj;
	}

	static T Add<T> (string name, string sprite = null, Transform parent = null, bool active = true) where T : MonoBehaviour, new() {
		return Make (name, sprite, parent, active).AddComponent<T> ();
	}

	/// <summary>
	/// Only the name is set; Show prints it, and no texture or rect is attached.
	/// </summary>
	static Sprite Placeholder (string name) {
		return new Sprite { name = name };
	}
}
