/*
 * Runs the start menu: on load it reads the saved best score and the music and sound choices from
 * PlayerPrefs, copies the audio flags into the static Constants fields that gameplay code reads,
 * and sets the toggle sprites to match. Button handlers toggle the settings panel, flip and
 * persist the audio flags, open or close dialogs, or load the game scene.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

public class MenuSceneController : MonoBehaviour {

	public GameObject setttingButtonObject;
	public Sprite imageMusicOn;
	public Sprite imageMusicOff;
	public Sprite imageSoundOn;
	public Sprite imageSoundOff;
	public Button buttonSound;
	public Image buttonMusic;
	public GameObject playButton;
	public AudioClip clickClip;
	public GameObject buttonSettings;
	public GameObject exitDialog;
	public GameObject rateDialog;
	public Text bestScoreLabel;
	public GameObject restoreDialog;
	public GameObject restorButton;
	public GameObject blockAdsBtn;
	private bool isShowingSettings;
	private bool isSoundOn;
	private bool isMusicOn;
	private AudioSource playButtonAudio;
	private AudioSource settingsButtonAudio;
	private bool isRateShow;
	private bool isRestorShowing;

	// Use this for initialization
	void Start () {
		Application.targetFrameRate = 60;
		playButtonAudio = playButton.GetComponent<AudioSource> ();
		settingsButtonAudio = buttonSettings.GetComponent<AudioSource> ();
		// PlayerPrefs returns an empty string for a missing key, so when no score has been saved
		// the label shows 000.
		if (!PlayerPrefs.GetString (Constants.PREF_SCORE).Equals (string.Empty)) {
			bestScoreLabel.text = PlayerPrefs.GetString (Constants.PREF_SCORE);
		} else {
			bestScoreLabel.text = "000";
		}

		// Music counts as on only when the stored value equals PREF_MUSIC_ON, and any other stored
		// value turns it off. A missing value defaults to on and is written back, so later reads
		// find it.
		if (!PlayerPrefs.GetString (Constants.PREF_MUSIC).Equals (string.Empty)) {
			if (PlayerPrefs.GetString (Constants.PREF_MUSIC).Equals (Constants.PREF_MUSIC_ON)) {
				isMusicOn = true;
				Constants.isMusicOn = true;
				buttonMusic.sprite = imageMusicOn;
			} else {
				isMusicOn = false;
				Constants.isMusicOn = false;
				buttonMusic.sprite = imageMusicOff;
			}
		} else {
			isMusicOn = true;
			Constants.isMusicOn = true;
			buttonMusic.sprite = imageMusicOn;
			PlayerPrefs.SetString (Constants.PREF_MUSIC, Constants.PREF_MUSIC_ON);
		}

		// Sound follows the same rule as music: only PREF_SOUND_ON means on, and a missing value
		// is saved as on.
		if (!PlayerPrefs.GetString (Constants.PREF_SOUND).Equals (string.Empty)) {
			if (PlayerPrefs.GetString (Constants.PREF_SOUND).Equals (Constants.PREF_SOUND_ON)) {
				isSoundOn = true;
				Constants.isSoundOn = true;
				buttonSound.GetComponent<Image> ().sprite = imageSoundOn;
			} else {
				isSoundOn = false;
				Constants.isSoundOn = false;
				buttonSound.GetComponent<Image> ().sprite = imageSoundOff;
			}
		} else {
			isSoundOn = true;
			Constants.isSoundOn = true;
			PlayerPrefs.SetString (Constants.PREF_SOUND, Constants.PREF_SOUND_ON);
			buttonSound.GetComponent<Image> ().sprite = imageSoundOn;
		}

		blockAdsBtn.SetActive (false);
		restorButton.SetActive (false);
	}
	
	// Update is called once per frame
	void Update () {
		// Only Android reacts to the back key, which arrives as Escape. While no rating is stored,
		// the first press in this scene opens the rate dialog and every later press opens the exit
		// dialog. Once PREF_RATE holds a value, each press opens the exit dialog directly.
		if (Application.platform == RuntimePlatform.Android) {
			if (Input.GetKeyDown (KeyCode.Escape)) {
				if (PlayerPrefs.GetString (Constants.PREF_RATE).Equals (string.Empty)) {
					if (!isRateShow) {
						rateDialog.SetActive (true);
						isRateShow = true;
					} else {
						exitDialog.SetActive (true);
					}
				} else {
					exitDialog.SetActive (true);
				}
			}
		}
	}

	public void ClickOnSettingButton(){
		if (isSoundOn) {
			settingsButtonAudio.clip = clickClip;
			settingsButtonAudio.Play ();
			settingsButtonAudio.loop = false;
		}
		if (!isShowingSettings) {
			setttingButtonObject.SetActive (true);
			isShowingSettings = true;
		} else {
			isShowingSettings = false;
			setttingButtonObject.SetActive (false);
		}
	}

	public void ClickOnSoundButton(){
		if (isSoundOn) {
			buttonSound.GetComponent<Image> ().sprite = imageSoundOff;
			isSoundOn = false;
			// The instance field and the static Constants flag change together and the choice is
			// persisted, so the gameplay scene sees the new setting.
			Constants.isSoundOn = false;
			PlayerPrefs.SetString (Constants.PREF_SOUND, Constants.PREF_SOUND_OFF);
		} else {
			buttonSound.GetComponent<Image> ().sprite = imageSoundOn;
			isSoundOn = true;
			Constants.isSoundOn = true;
			PlayerPrefs.SetString (Constants.PREF_SOUND, Constants.PREF_SOUND_ON);
		}
	}

	public void ClickOnMusicButton(){
		if (isMusicOn) {
			buttonMusic.sprite = imageMusicOff;
			isMusicOn = false;
			Constants.isMusicOn = false;
			PlayerPrefs.SetString (Constants.PREF_MUSIC, Constants.PREF_MUSIC_OFF);
			// CHECK_MUSIC is posted in both branches after the flag and the saved value change, so
			// any observer of that name hears of either switch.
			NotificationCenter.DefaultCenter ().PostNotification (this, Constants.CHECK_MUSIC);
		} else {
			buttonMusic.sprite = imageMusicOn;
			isMusicOn = true;
			Constants.isMusicOn = true;
			PlayerPrefs.SetString (Constants.PREF_MUSIC, Constants.PREF_MUSIC_ON);
			NotificationCenter.DefaultCenter ().PostNotification (this, Constants.CHECK_MUSIC);
		}
	}

	public void ClickOnPlayButton(){
		if (isSoundOn) {
			playButtonAudio.clip = clickClip;
			playButtonAudio.Play ();
			playButtonAudio.loop = false;
		}
		Application.LoadLevel ("MainScene");
	}

	public void ClickOnExitOkButton(){
		Application.Quit ();
	}

	public void ClickOnExitCancelButton(){
		exitDialog.SetActive (false);
	}

	public void ClickOnRateOkButton(){
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.example.hero.vs.zombies");
		// Any non-empty value marks the app as rated, which stops Update from offering the rate
		// dialog again.
		PlayerPrefs.SetString (Constants.PREF_RATE, "ok");
		rateDialog.SetActive (false);
	}

	public void ClickOnRateCancelButton(){
		rateDialog.SetActive (false);
	}

	public void ClickOnRestoreCancelBtn(){
		restoreDialog.SetActive (false);
		isRestorShowing = false;
	}

	public void ClickOnRestorBtn(){
		restoreDialog.SetActive (true);
		isRestorShowing = true;
	}
}
