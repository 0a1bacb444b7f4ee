/*
 * Opens the menu scene and calls its button handlers directly, checking stored preferences,
 * Constants flags, button sprites, dialogs and Application side effects. Where a stored state is
 * needed, preferences are seeded with PlayerPrefs after Engine.Reset and before the second
 * OpenMenu, so that opening reads them. PressEscape pairs a key press with one step so the menu
 * handles the key before the dialogs are checked.
 */
using AssemblyCSharp;
using UnityEngine;
using Xunit;

public class MenuTests : SceneTest {
	[Fact]
	public void OpeningReadsTheStoredSettingsAndStoresMissingOnes () {
		MenuSceneController menu = OpenMenu ();
		// With no stored prefs the best score shows 000, the frame rate is fixed at 60 and both
		// buttons show their on sprites. The missing music and sound prefs are written back as on.
		Assert.Equal ("000", menu.bestScoreLabel.text);
		Assert.Equal (60, Application.targetFrameRate);
		Assert.Same (menu.imageMusicOn, menu.buttonMusic.sprite);
		Assert.Same (menu.imageSoundOn, menu.buttonSound.GetComponent<UnityEngine.UI.Image> ().sprite);
		Assert.True (Constants.isMusicOn && Constants.isSoundOn);
		Assert.Equal ("pref_music_on", PlayerPrefs.GetString ("pref_music"));
		Assert.Equal ("pref_sound_on", PlayerPrefs.GetString ("pref_sound"));
		// The block-ads and restore buttons both start hidden.
		Assert.False (menu.blockAdsBtn.activeSelf || menu.restorButton.activeSelf);

		Engine.Reset ();
		// Each stored value replaces its default: a best score of 1200 and both settings off.
		PlayerPrefs.SetString ("score_pref", "1200");
		PlayerPrefs.SetString ("pref_music", "pref_music_off");
		PlayerPrefs.SetString ("pref_sound", "pref_sound_off");
		menu = OpenMenu ();
		Assert.Equal ("1200", menu.bestScoreLabel.text);
		Assert.Same (menu.imageMusicOff, menu.buttonMusic.sprite);
		Assert.Same (menu.imageSoundOff, menu.buttonSound.GetComponent<UnityEngine.UI.Image> ().sprite);
		Assert.False (Constants.isMusicOn || Constants.isSoundOn);
	}

	[Fact]
	public void SettingsShowsThenHidesThePanelAndClicksOnlyWithSound () {
		MenuSceneController menu = OpenMenu ();
		AudioSource audio = menu.buttonSettings.GetComponent<AudioSource> ();
		// The first click shows the settings panel and plays the click clip on the settings
		// button's AudioSource, and the second click hides the panel.
		menu.ClickOnSettingButton ();
		Assert.True (menu.setttingButtonObject.activeSelf);
		Assert.True (audio.isPlaying);
		Assert.Same (menu.clickClip, audio.clip);
		menu.ClickOnSettingButton ();
		Assert.False (menu.setttingButtonObject.activeSelf);

		Engine.Reset ();
		// With sound stored as off, the same click plays no sound.
		PlayerPrefs.SetString ("pref_sound", "pref_sound_off");
		menu = OpenMenu ();
		menu.ClickOnSettingButton ();
		Assert.False (menu.buttonSettings.GetComponent<AudioSource> ().isPlaying);
	}

	[Fact]
	public void SoundButtonTogglesSound () {
		MenuSceneController menu = OpenMenu ();
		// Each click flips the sprite, Constants.isSoundOn and the stored pref together, so two
		// clicks return to the starting state.
		menu.ClickOnSoundButton ();
		Assert.Same (menu.imageSoundOff, menu.buttonSound.GetComponent<UnityEngine.UI.Image> ().sprite);
		Assert.False (Constants.isSoundOn);
		Assert.Equal ("pref_sound_off", PlayerPrefs.GetString ("pref_sound"));
		menu.ClickOnSoundButton ();
		Assert.Same (menu.imageSoundOn, menu.buttonSound.GetComponent<UnityEngine.UI.Image> ().sprite);
		Assert.True (Constants.isSoundOn);
		Assert.Equal ("pref_sound_on", PlayerPrefs.GetString ("pref_sound"));
	}

	[Fact]
	public void MusicButtonTogglesMusicAndPostsCheckMusic () {
		MenuSceneController menu = OpenMenu ();
		// The assertion shows Constants.CHECK_MUSIC is the name CheckMusic, posted once per toggle
		// whichever way it turns.
		Listener listener = Listener.Observe (Constants.CHECK_MUSIC);
		menu.ClickOnMusicButton ();
		Assert.Same (menu.imageMusicOff, menu.buttonMusic.sprite);
		Assert.False (Constants.isMusicOn);
		Assert.Equal ("pref_music_off", PlayerPrefs.GetString ("pref_music"));
		menu.ClickOnMusicButton ();
		Assert.Same (menu.imageMusicOn, menu.buttonMusic.sprite);
		Assert.True (Constants.isMusicOn);
		Assert.Equal ("pref_music_on", PlayerPrefs.GetString ("pref_music"));
		Assert.Equal (new [] { "CheckMusic", "CheckMusic" }, listener.heard);
	}

	[Fact]
	public void PlayClicksAndLoadsTheMainScene () {
		MenuSceneController menu = OpenMenu ();
		menu.ClickOnPlayButton ();
		Assert.True (menu.playButton.GetComponent<AudioSource> ().isPlaying);
		// Play sounds the button's click and loads the level named MainScene.
		Assert.Equal ("MainScene", Application.loadedLevelName);
	}

	[Fact]
	public void EscapeOnAndroidOpensRateOnceThenExit () {
		MenuSceneController menu = OpenMenu ();
		// On the default platform Escape opens neither dialog.
		PressEscape ();
		Assert.False (menu.rateDialog.activeSelf || menu.exitDialog.activeSelf);

		Application.platform = RuntimePlatform.Android;
		// On Android the first Escape opens the rate dialog and the second opens the exit dialog.
		PressEscape ();
		Assert.True (menu.rateDialog.activeSelf);
		Assert.False (menu.exitDialog.activeSelf);
		PressEscape ();
		Assert.True (menu.exitDialog.activeSelf);

		Engine.Reset ();
		Application.platform = RuntimePlatform.Android;
		// Once pref_rate holds ok, the first Escape skips the rate dialog and goes straight to
		// exit.
		PlayerPrefs.SetString ("pref_rate", "ok");
		menu = OpenMenu ();
		PressEscape ();
		Assert.False (menu.rateDialog.activeSelf);
		Assert.True (menu.exitDialog.activeSelf);
	}

	[Fact]
	public void ExitOkQuitsAndCancelHides () {
		MenuSceneController menu = OpenMenu ();
		menu.exitDialog.SetActive (true);
		menu.ClickOnExitCancelButton ();
		Assert.False (menu.exitDialog.activeSelf);
		// Cancel hides the dialog without a quit request, and only OK sets quitRequested.
		Assert.False (Application.quitRequested);
		menu.ClickOnExitOkButton ();
		Assert.True (Application.quitRequested);
	}

	[Fact]
	public void RateOkOpensTheStoreAndIsRemembered () {
		MenuSceneController menu = OpenMenu ();
		menu.rateDialog.SetActive (true);
		menu.ClickOnRateCancelButton ();
		Assert.False (menu.rateDialog.activeSelf);
		// Cancel opens no URL. OK hides the dialog, opens a Play Store details link and stores ok
		// in pref_rate, which later makes Escape skip the rate dialog.
		Assert.Null (Application.openedURL);
		menu.rateDialog.SetActive (true);
		menu.ClickOnRateOkButton ();
		Assert.False (menu.rateDialog.activeSelf);
		Assert.StartsWith ("https://play.google.com/store/apps/details?id=", Application.openedURL);
		Assert.Equal ("ok", PlayerPrefs.GetString ("pref_rate"));
	}

	[Fact]
	public void RestoreShowsItsDialogAndCancelHidesIt () {
		MenuSceneController menu = OpenMenu ();
		menu.ClickOnRestorBtn ();
		Assert.True (menu.restoreDialog.activeSelf);
		menu.ClickOnRestoreCancelBtn ();
		Assert.False (menu.restoreDialog.activeSelf);
	}

	static void PressEscape () {
		Engine.PressKey (KeyCode.Escape);
		Engine.Step ();
	}
}
