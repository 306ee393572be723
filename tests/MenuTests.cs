/*
 * Checks the main menu and settings scenes through text commands: the defaults the start saves,
 * character selection and its locks, the quit dialog, and the sound and music toggles. Music reads
 * the AudioSource of MenuAudio, and only one copy of that object is expected after moving between
 * these scenes.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MenuTests : GameTest {
	static AudioSource Music () {
		return Obj ("MenuAudio").GetComponent<AudioSource> ();
	}

	[Fact]
	public void MainMenuOpensWithProgressKeysCharacterBlinkingPromptMusicAndAds () {
		// The start writes STAGE and PERCENT5 as 0 and JX5 as -5, so the -1 fallbacks would only
		// appear if a key were missing.
		Assert.Equal (0, PlayerPrefs.GetInt ("STAGE", -1));
		Assert.Equal (0, PlayerPrefs.GetInt ("PERCENT5", -1));
		Assert.Equal (-5, PlayerPrefs.GetFloat ("JX5"));
		Assert.True (Obj ("mrJump0").activeSelf);
		Assert.True (Music ().isPlaying);
		Assert.Contains ("activity: setAdVisibility(True, True)", output.ToString ());

		// The prompt blinks, so its active flag is expected to flip within 0.12 seconds.
		bool shown = Obj ("tapToPlay").activeSelf;
		Run ("wait 0.12");
		Assert.NotEqual (shown, Obj ("tapToPlay").activeSelf);
	}

	[Fact]
	public void CharacterSelectWrapsAroundFourAndALockedOneBlocksPlay () {
		// Previous from index 0 wraps to 3, the last of four. With STAGE 0 that character is
		// locked, so tapping the prompt stays on MainMenu.
		Run ("tap previous");
		Assert.Equal (3, Attr.characterIndex);
		Assert.Equal (new [] { false, false, false, true }, Enumerable.Range (0, 4).Select (i => Obj ("mrJump" + i).activeSelf));
		Assert.True (Obj ("lock").activeSelf);
		Assert.Equal ("3", Text ("unlockLabel"));
		Run ("tap setting", "tap back");
		Assert.True (Obj ("lock").activeSelf);
		Assert.Equal ("3", Text ("unlockLabel"));
		Run ("tap MainMenu");
		Assert.Equal ("MainMenu", Scene);

		// Next from 3 wraps back to 0, which is unlocked, so the same tap now opens the map.
		Run ("tap next");
		Assert.Equal (0, Attr.characterIndex);
		Assert.False (Obj ("lock").activeSelf);
		Run ("tap MainMenu");
		Assert.Equal ("MapMenu", Scene);
	}

	[Fact]
	public void CharacterAtStageIsUnlockedAndTheNextIsLocked () {
		PlayerPrefs.SetInt ("STAGE", 2);
		Run ("load MainMenu", "tap next", "tap next");
		Assert.False (Obj ("lock").activeSelf);
		Assert.Equal (1, Obj ("tapToPlay").transform.localScale.x);
		Run ("tap next");
		Assert.True (Obj ("lock").activeSelf);
		// A locked character hides the prompt by setting its x scale to 0 rather than deactivating
		// it.
		Assert.Equal (0, Obj ("tapToPlay").transform.localScale.x);
	}

	[Fact]
	public void TapToPlayOpensTheMap () {
		Run ("tap MainMenu");
		Assert.Equal ("MapMenu", Scene);
	}

	[Fact]
	public void EscapeAsksToQuitYesQuitsNoStays () {
		Run ("key escape");
		Assert.Contains ("activity: showDialog(MainMenu, PositiveMethod, NegativeMethod)", output.ToString ());
		// Run returns true while the program keeps going and false once yes quits, after which
		// quit is the last output.
		Assert.True (Program.Run ("no"));
		Assert.DoesNotContain ("quit", output.ToString ());

		Run ("key escape");
		Assert.False (Program.Run ("yes"));
		Assert.EndsWith ("quit\n", output.ToString ());
	}

	[Fact]
	public void SettingsToggleSoundAndMusicRateAndCloseHelpBeforeLeaving () {
		Run ("tap setting", "tap sound", "tap music");
		Assert.False (Attr.isSound);
		Assert.Equal ("sound off", Sprite ("sound"));
		Assert.Equal ("music off", Sprite ("music"));
		Assert.False (Music ().isPlaying);
		Run ("tap music");
		Assert.Equal ("music on", Sprite ("music"));
		Assert.True (Music ().isPlaying);
		Run ("tap rate");
		Assert.Contains ("activity: rate()", output.ToString ());

		Run ("tap help", "key escape");
		Assert.False (Obj ("helpPanel").activeSelf);
		Run ("tap help", "tap back");
		Assert.False (Obj ("helpPanel").activeSelf);
		Assert.Equal ("Setting", Scene);
		Run ("tap back");
		Assert.Equal ("MainMenu", Scene);
		Assert.Single (Player.objects, o => o.name == "MenuAudio");
		Assert.True (Music ().isPlaying);
		// Splitting on the phrase gives one more part than there are matches, so this expects
		// exactly two plays across the whole test.
		Assert.Equal (2, output.ToString ().Split ("music played").Length - 1);
	}

	[Fact]
	public void MusicTurnedOffStaysOffInTheMenuAndTheSettings () {
		Run ("tap setting", "tap music", "key escape");
		Assert.Equal ("MainMenu", Scene);
		Assert.False (Music ().isPlaying);
		Run ("tap setting");
		Assert.Equal ("sound on", Sprite ("sound"));
		Assert.Equal ("music off", Sprite ("music"));
	}

	[Fact]
	public void ResolutionIsSetBeforeAnyStart () {
		// Zeroing the width, clearing the prefs and loading directly without Program.Start shows
		// that the load alone sets 1280 by 768 full screen while STAGE stays unwritten.
		Screen.width = 0;
		PlayerPrefs.DeleteAll ();
		Player.Load ("MainMenu");
		Assert.Equal ((1280, 768, true), (Screen.width, Screen.height, Screen.fullScreen));
		Assert.Equal (-1, PlayerPrefs.GetInt ("STAGE", -1));
	}
}
