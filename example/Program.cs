// The start: does the engine's part for the game's scripts on the stand-in in stubs/. Opens the
// menu scene and taps its buttons, then plays a short run of the main scene, printing what happens.
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;
using UnitySampleAssets.CrossPlatformInput;

static class Program {
	/// <summary>
	/// Set by PlayMain and read by Fire, Crate and HealthBox, so those helpers work only once the
	/// main scene is built.
	/// </summary>
	static MainScene main;

	static void Main () {
		// Reseeds the stub's System.Random, so every draw through Random.Range repeats from run to
		// run and the printed run can be reproduced.
		Random.InitState (1);
		MenuSceneController menu = OpenMenu ();
		Say ($"frame rate {Application.targetFrameRate}, block-ads shown {menu.blockAdsBtn.activeSelf}, restore shown {menu.restorButton.activeSelf}");
		// Each button is tapped twice, so the second print shows what a tap does to the state the
		// first tap left.
		for (int i = 0; i < 2; i++) {
			menu.ClickOnSettingButton ();
			Say ($"settings tapped: panel shown {menu.setttingButtonObject.activeSelf}, click played {menu.buttonSettings.GetComponent<AudioSource> ().isPlaying}");
		}
		for (int i = 0; i < 2; i++) {
			menu.ClickOnSoundButton ();
			Say ($"sound tapped: on {Constants.isSoundOn}, sprite {menu.buttonSound.GetComponent<Image> ().sprite.name}, pref_sound {PlayerPrefs.GetString (Constants.PREF_SOUND)}");
			menu.ClickOnMusicButton ();
			Say ($"music tapped: on {Constants.isMusicOn}, sprite {menu.buttonMusic.sprite.name}, pref_music {PlayerPrefs.GetString (Constants.PREF_MUSIC)}");
		}
		// Application.platform is a plain field in the stub, and nothing below sets it back, so it
		// stays Android for the rest of the run.
		Application.platform = RuntimePlatform.Android;
		for (int i = 0; i < 2; i++) {
			// PressKey only adds the key to Input.keysDown. The Step runs Update, where GetKeyDown
			// sees the key, and then clears the set, so each press lasts exactly one step.
			Engine.PressKey (KeyCode.Escape);
			Engine.Step ();
			Say ($"Escape on Android: rate dialog {menu.rateDialog.activeSelf}, exit dialog {menu.exitDialog.activeSelf}; cancelled");
			// Both cancel handlers are called, whichever dialog the Escape opened.
			menu.ClickOnRateCancelButton ();
			menu.ClickOnExitCancelButton ();
		}
		menu.ClickOnRestorBtn ();
		Say ($"restore tapped: dialog shown {menu.restoreDialog.activeSelf}");
		menu.ClickOnRestoreCancelBtn ();
		Say ($"restore cancelled: dialog shown {menu.restoreDialog.activeSelf}");
		// The rate dialog is shown by hand so that OK is tapped on an open dialog.
		menu.rateDialog.SetActive (true);
		menu.ClickOnRateOkButton ();
		Say ($"rate OK: opened {Application.openedURL}, pref_rate {PlayerPrefs.GetString (Constants.PREF_RATE)}, dialog shown {menu.rateDialog.activeSelf}");
		menu.ClickOnPlayButton ();
		Say ("play tapped: loads " + Application.loadedLevelName);

		PlayMain ();

		// LoadLevel ends every object still in Engine.scene, so the menu built next runs without
		// the main scene's behaviours.
		Constants.ResetVariables ();
		Application.LoadLevel ("MenuScene");
		OpenMenu ();
	}

	static MenuSceneController OpenMenu () {
		MenuSceneController menu = Scenes.BuildMenu ();
		// Each call adds a fresh Listener. One left from an ended scene is destroyed, and
		// NotificationCenter drops destroyed observers on the next post of that name.
		Listener.Observe (Constants.CHECK_MUSIC);
		// One Step runs Start on every new behaviour before the labels are read.
		Engine.Step ();
		Say ($"menu opened: best score {menu.bestScoreLabel.text}, music on {Constants.isMusicOn}, sound on {Constants.isSoundOn}");
		return menu;
	}

	static void PlayMain () {
		main = Scenes.BuildMain ();
		NinjaController ninja = main.ninja;
		Rigidbody2D body = ninja.GetComponent<Rigidbody2D> ();
		Animator animator = ninja.GetComponent<Animator> ();
		Listener.Observe (Constants.IS_ENEMY_ATTACK_POSITION_ARRIVED, Constants.UPADATE_SCORE, Constants.GENERATE_ARRA_POWER, Constants.PLAY_BLAST_SOUND, Constants.INCREASE_PLAYER_HEALTH, Constants.SHOW_ADD_ON_GAME_OVER);
		Engine.Step ();
		Say ($"main scene: banner '{ninja.levelLabel.text}, {ninja.levelZombieLabel.text}' shown {ninja.levelObject.activeSelf}");
		// From 0.02 s, Run (2) steps until Time.time reaches 2.02, which is 100 more steps of 0.02
		// s.
		Engine.Run (2);
		Say ($"{Time.time:F2} s: banner shown {ninja.levelObject.activeSelf}");

		// Each axis value holds for one step. The last value, 0, stays set for the rest of the
		// run.
		foreach (float axis in new [] { 1f, -1f, 0f }) {
			CrossPlatformInputManager.SetAxis ("Horizontal", axis);
			Engine.Step ();
			// A half turn about y gives rotation.y = sin 90° = 1, and no turn gives 0, so 0.5
			// splits the two facings.
			Say ($"joystick {axis}: velocity {body.velocity}, facing {(ninja.transform.rotation.y > 0.5f ? "left" : "right")}");
		}
		ninja.ClickOnJumpButton ();
		Engine.Step ();
		Say ($"jump: velocity {body.velocity}");
		Engine.Run (0.1f);
		Say ($"jump animation {animator.GetBool (Constants.NINJA_IN_AIR_JUMP)}");
		Engine.Run (0.3f);
		Say ($"fall animation {animator.GetBool (Constants.NINJA_FALLING)}");
		// The stub has no gravity, so the host ends the jump by hand. Zero velocity and y = 0 put
		// the GroundChecker child at y = -1, which is 0.5 above the top of the ground box (centre
		// -2, height 1).
		body.velocity = new Vector2 ();
		ninja.transform.position = new Vector3 (ninja.transform.position.x, 0, 0);
		Engine.Step ();
		Say ($"landed (the host's gravity): grounded {ninja.isGrounded}, fall animation {animator.GetBool (Constants.NINJA_FALLING)}");

		GameObject projectile = Fire ();
		Engine.Step ();
		Say ($"the projectile flies at {projectile.GetComponent<Rigidbody2D> ().velocity}");
		// Touch stands in for a trigger contact, because the stub computes no collisions.
		Engine.Touch (projectile, main.destroyer);
		Say ($"it reaches the Destroyer: removed {projectile == null}");

		GameObject right = main.Zombie (15), left = main.Zombie (-15);
		Engine.Step ();
		Engine.Touch (right, main.ground);
		Engine.Touch (left, main.ground);
		Engine.Step ();
		Say ($"zombies on the ground walk at {right.GetComponent<Rigidbody2D> ().velocity} and {left.GetComponent<Rigidbody2D> ().velocity}");
		// Three seconds is 150 steps of 0.02 s.
		Engine.Run (3);
		// Child 0 is ZombieSprite and child 1 is AttackCollider, the order in which
		// Scenes.BuildMain adds them and which Copy keeps.
		Say ($"{Time.time:F2} s: zombies stopped at {right.transform.position} and {left.transform.position}, attack pose {right.transform.GetChild (0).GetComponent<Animator> ().GetBool (Constants.ENEMY_ANIM_ATTACKING_POSITION)}");
		Engine.Touch (right, main.attackZone);
		for (int hit = 1; hit <= 2; hit++) {
			Engine.Touch (Fire (), left);
			Say ($"hit {hit} on the left zombie: score {ninja.scoreLabel.text}");
		}
		Engine.Step ();
		Say ($"its body sinks to {left.transform.position}");
		Engine.Run (0.5f);
		Say ($"and is removed: {left == null}");

		// Steps until a box of each kind has come and been handled. The inner loop has no other
		// exit, so it waits on the generator's timing.
		bool crateSeen = false, healthSeen = false;
		while (!crateSeen || !healthSeen) {
			GameObject box = null;
			while (box == null) {
				Engine.Step ();
				// When both kinds are live at once, ?? returns the crate first.
				box = GameObject.FindGameObjectWithTag ("ArraBoxObject") ?? GameObject.FindGameObjectWithTag ("HealthBoxObject");
			}
			Say ($"{Time.time:F2} s: {box.name} came at {box.transform.position}");
			if (box.tag == "ArraBoxObject") {
				crateSeen = true;
				Crate (box);
			} else {
				healthSeen = true;
				HealthBox (box, right);
			}
		}
		Say ($"{Time.time:F2} s: background offset {main.background.GetComponent<Renderer> ().material.mainTextureOffset}");
		Engine.Run (1);
		Say ($"{Time.time:F2} s: background offset {main.background.GetComponent<Renderer> ().material.mainTextureOffset}");

		int hits = 0;
		// One attack contact per step, counted, until the game-over flag is set.
		while (!Constants.isGameOver) {
			Engine.Touch (ninja.gameObject, right.transform.GetChild (1).gameObject);
			Engine.Step ();
			hits++;
		}
		Say ($"the ninja stood in the zombie's attack collider: game over at hit {hits}, best score stored {PlayerPrefs.GetString (Constants.PREF_SCORE)}");
		Engine.Run (1);
		Say ($"game-over dialog shown {ninja.gameOverDialog.activeSelf}: level {ninja.gameOverLevelLabel.text}, score {ninja.gameOverScoreLabel.text}; ninja removed {ninja == null}");
	}

	/// <summary>
	/// FindGameObjectWithTag returns the first live match in scene order, so this is the new
	/// projectile only while no earlier one is still live. Run (0.1) holds the button for five
	/// steps.
	/// </summary>
	static GameObject Fire () {
		main.ninja.ClickOnFireButton ();
		Engine.Run (0.1f);
		main.ninja.ClickUpFireBtn ();
		GameObject projectile = GameObject.FindGameObjectWithTag (Constants.PROJECTILE_TAG);
		Say ($"fire: {projectile.name} at {projectile.transform.position}, throw ended {!main.ninja.GetComponent<Animator> ().GetBool (Constants.NINJA_ANIM_THROW_PRESSED)}");
		return projectile;
	}

	static void Crate (GameObject crate) {
		GameObject projectile = Fire ();
		Engine.Touch (projectile, crate);
		Engine.Touch (projectile, main.destroyer);
		GameObject blast = GameObject.FindGameObjectWithTag ("Blast");
		GameObject blade = GameObject.FindGameObjectWithTag (Constants.ARRA_POWER_TAG);
		Say ($"the crate bursts: removed {crate == null}, blast at {blast.transform.position}, blade at {blade.transform.position}");
		Engine.Step ();
		// For a turn about z alone, rotation.z is sin(θ/2), so 2 asin(z) gives θ back: z = 0.7071
		// prints 90.0.
		Say ($"the blade moves at {blade.GetComponent<Rigidbody2D> ().velocity}, turned {2 * System.Math.Asin (blade.transform.rotation.z) * 180 / System.Math.PI:F1} degrees, cutter sound {blade.GetComponent<AudioSource> ().isPlaying}");
		GameObject zombie = main.Zombie (-20);
		Engine.Step ();
		Engine.Touch (blade, zombie);
		Engine.Touch (blade, main.arraDestroyer);
		Say ($"the blade cut a zombie (score {main.ninja.scoreLabel.text}) and reached ArraPowerDestroyer: removed {blade == null}, a new box can come {Constants.canGeneratePowerBox}");
	}

	/// <summary>
	/// The three attack contacts come first, so the two health prints show the bar before and after
	/// the box.
	/// </summary>
	static void HealthBox (GameObject box, GameObject zombie) {
		for (int i = 0; i < 3; i++) {
			Engine.Touch (main.ninja.gameObject, zombie.transform.GetChild (1).gameObject);
		}
		Say ($"three zombie hits: health {main.ninja.healthBar.value:F2}");
		GameObject projectile = Fire ();
		Engine.Touch (projectile, box);
		Engine.Touch (projectile, main.destroyer);
		Say ($"the health box bursts: health {main.ninja.healthBar.value:F2}, removed {box == null}, a new box can come {Constants.canGeneratePowerBox}");
	}

	static void Say (string line) {
		System.Console.WriteLine (line);
	}
}
