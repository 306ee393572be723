/*
 * Drives the map scene through text commands and checks three things: what it shows from saved
 * progress, how a drag on the level panel is clamped and stops the release from counting as a tap,
 * and how the in-house ad reacts to escape, banner and close under the two seeds.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests : GameTest {
	[Fact]
	public void MapShowsLocksAndPercentsFromProgressAndResetsAttempts () {
		// STAGE 2 unlocks levels 1 to 3, so lock2 and lock3 hide while lock4 to lock6 stay.
		// PERCENT2 feeds the third label, because percent keys count from zero and labels from
		// one.
		PlayerPrefs.SetInt ("STAGE", 2);
		PlayerPrefs.SetInt ("PERCENT2", 40);
		Attr.attempt = 3;
		Run ("load MapMenu");
		Assert.Equal (new [] { false, false, true, true, true }, Enumerable.Range (2, 5).Select (n => Obj ("lock" + n).activeSelf));
		Assert.Equal (new [] { "100%", "100%", "40%" }, Enumerable.Range (1, 3).Select (n => Text ("percent" + n)));
		Assert.Equal (new [] { false, false, false }, Enumerable.Range (4, 3).Select (n => Obj ("percent" + n).activeSelf));
		Assert.Equal (0, Attr.attempt);
		Assert.False (Obj ("myAd").activeSelf);
		Run ("key escape");
		Assert.Equal ("MainMenu", Scene);
		Run ("tap MainMenu", "tap back");
		Assert.Equal ("MainMenu", Scene);
	}

	[Fact]
	public void EscapeClosesAShowingAdBeforeLeaving () {
		UnityEngine.Random.InitState (Ad);
		Run ("load MapMenu", "key escape");
		Assert.False (Obj ("myAd").activeSelf);
		Assert.Equal ("MapMenu", Scene);
		Run ("key escape");
		Assert.Equal ("MainMenu", Scene);
	}

	[Fact]
	public void TapOnAnUnlockedLevelOpensIt () {
		PlayerPrefs.SetInt ("STAGE", 1);
		Run ("load MapMenu", "tap level2");
		Assert.Equal ("GameScreen", Scene);
		// Level names count from one and levelIndex from zero, so tapping level2 gives 1.
		Assert.Equal (1, Attr.levelIndex);
	}

	[Fact]
	public void LockedLevelStaysShutAndADragCancelsTheTapWithinBounds () {
		Run ("load MapMenu", "tap level2");
		Assert.Equal ("MapMenu", Scene);

		Transform panel = Obj ("Panel").transform;
		// The release after a drag must not count as a tap on level1. The panel moves to -5, then
		// stops at -12.4 and at 0 however far it is dragged.
		Run ("drag -300 level1");
		Assert.Equal ("MapMenu", Scene);
		Assert.Equal (-5, panel.position.x, 3);
		Run ("drag -3000");
		Assert.Equal (-12.4f, panel.position.x, 3);
		Run ("drag 3000");
		Assert.Equal (0, panel.position.x);

		Run ("tap level1");
		Assert.Equal ("GameScreen", Scene);
	}

	[Fact]
	public void AdBannerOpensItsStoreLinkAndCloseReturnsToTheMenu () {
		UnityEngine.Random.InitState (Ad);
		Run ("load MapMenu", "tap banner");
		Assert.Equal ("MyAds/ad_banner_1", Sprite ("banner"));
		Assert.Contains ("URL opened: https://play.google.com/store/apps/details?id=com.example.gameone", output.ToString ());
		Assert.True (Obj ("myAd").activeSelf);

		GameObject ad = Obj ("myAd");
		Run ("tap close");
		Assert.Equal ("MainMenu", Scene);
		Assert.True (ad == null);
	}
}
