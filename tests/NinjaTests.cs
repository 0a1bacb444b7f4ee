/*
 * Drives the ninja in a fresh main scene through joystick input, its button handlers and posted
 * notifications. It then checks the ninja's Rigidbody2D, animator flags, labels, health bar and
 * stored prefs. Move sets the cross-platform Horizontal axis and steps one frame, and Hit posts
 * ChangePlayerHealth once per hit with no sender. Stored level and score prefs are seeded before
 * OpenMain, and Engine.Reset separates cases that need a second opening.
 */
using AssemblyCSharp;
using UnityEngine;
using UnitySampleAssets.CrossPlatformInput;
using Xunit;

public class NinjaTests : SceneTest {
	[Fact]
	public void LevelBannerFollowsTheStoredLevelAndHidesAfterTwoSeconds () {
		NinjaController ninja = OpenMain ().ninja;
		// With no level_pref the banner shows level 1 with a 10-zombie target, and Constants.level
		// becomes 1 even though SceneTest set it to 0.
		Assert.Equal ("Level 1", ninja.levelLabel.text);
		Assert.Equal ("Kill 10 Zombies", ninja.levelZombieLabel.text);
		Assert.Equal (1, Constants.level);
		Assert.True (ninja.levelObject.activeSelf);
		Engine.Run (2);
		Assert.False (ninja.levelObject.activeSelf);

		// Stored levels 3 and 9 give targets of 25 and 50 zombies, and both the label and
		// Constants.level follow the stored string.
		foreach (var (level, target) in new [] { ("3", "Kill 25 Zombies"), ("9", "Kill 50 Zombies") }) {
			Engine.Reset ();
			PlayerPrefs.SetString ("level_pref", level);
			ninja = OpenMain ().ninja;
			Assert.Equal ("Level " + level, ninja.levelLabel.text);
			Assert.Equal (target, ninja.levelZombieLabel.text);
			Assert.Equal (int.Parse (level), Constants.level);
		}
	}

	[Fact]
	public void JoystickMovesAndTurnsTheNinjaUnlessThrowing () {
		NinjaController ninja = OpenMain ().ninja;
		Rigidbody2D body = ninja.GetComponent<Rigidbody2D> ();
		Move (1);
		// Axis 1 gives speed 10 with the ninja unturned, axis -1 gives -10 and a half turn about y
		// (y near 1), and axis 0 stops it.
		Assert.Equal (10, body.velocity.x);
		Assert.Equal (0, ninja.transform.rotation.y, 3);
		Move (-1);
		Assert.Equal (-10, body.velocity.x);
		Assert.Equal (1, ninja.transform.rotation.y, 3);
		Move (0);
		Assert.Equal (0, body.velocity.x);

		// After a fire press with no release, the axis no longer moves the body.
		ninja.ClickOnFireButton ();
		Move (1);
		Assert.Equal (0, body.velocity.x);
	}

	[Fact]
	public void JumpWorksOnlyOnTheGround () {
		NinjaController ninja = OpenMain ().ninja;
		Rigidbody2D body = ninja.GetComponent<Rigidbody2D> ();
		Animator animator = ninja.GetComponent<Animator> ();
		ninja.ClickOnJumpButton ();
		// The jump sets an upward speed of 20. At 0.1 seconds isJumpStart is set, and by 0.4
		// seconds it is cleared and IsFalling is set.
		Assert.Equal (20, body.velocity.y, 3);
		Engine.Run (0.1f);
		Assert.True (animator.GetBool ("isJumpStart"));
		Engine.Run (0.3f);
		Assert.False (animator.GetBool ("isJumpStart"));
		Assert.True (animator.GetBool ("IsFalling"));

		Engine.Step ();
		ninja.ClickOnJumpButton ();
		Assert.Equal (20, body.velocity.y, 3);
	}

	[Fact]
	public void FireThrowsAProjectileToTheFacingSide () {
		MainScene scene = OpenMain ();
		scene.ninja.ClickOnFireButton ();
		Assert.True (scene.ninja.GetComponent<Animator> ().GetBool ("isThrowPressed"));
		// No projectile exists 0.08 seconds after the press, and the next step creates a
		// RightProjectile clone at x 1.
		Engine.Run (0.08f);
		Assert.Null (GameObject.FindGameObjectWithTag ("Projectile"));
		Engine.Step ();
		GameObject projectile = GameObject.FindGameObjectWithTag ("Projectile");
		Assert.Equal ("RightProjectile(Clone)", projectile.name);
		Assert.Equal (1, projectile.transform.position.x, 3);
		// Releasing the fire button clears isThrowPressed.
		scene.ninja.ClickUpFireBtn ();
		Assert.False (scene.ninja.GetComponent<Animator> ().GetBool ("isThrowPressed"));

		Object.Destroy (projectile);
		// Once the ninja is turned left, the throw uses the LeftProjectile prefab and spawns it on
		// the ninja's left.
		Move (-1);
		scene.ninja.ClickOnFireButton ();
		Engine.Run (0.1f);
		projectile = GameObject.FindGameObjectWithTag ("Projectile");
		Assert.Equal ("LeftProjectile(Clone)", projectile.name);
		Assert.True (projectile.transform.position.x < scene.ninja.transform.position.x);
	}

	[Fact]
	public void TheHitAfterTheBarIsEmptyEndsTheGame () {
		// A stored best of 50 is replaced by the run's score of 100 from one UpdateScore, while in
		// the second case a stored 500 is kept.
		PlayerPrefs.SetString ("score_pref", "50");
		NinjaController ninja = OpenMain ().ninja;
		NotificationCenter.DefaultCenter ().PostNotification (ninja, "UpdateScore");
		Listener listener = Listener.Observe ("ShowAddsOnGameOver");
		// Fifteen hits bring the bar to 0 without ending the game, and only the sixteenth hit, on
		// an empty bar, sets isGameOver.
		Hit (15);
		Assert.Equal (0, ninja.healthBar.value);
		Assert.False (Constants.isGameOver);
		Hit (1);
		Assert.True (Constants.isGameOver);
		Assert.Equal ("100", PlayerPrefs.GetString ("score_pref"));
		Assert.False (ninja.gameOverDialog.activeSelf);
		// One second later the dialog shows level 1 and score 100, ShowAddsOnGameOver has been
		// posted once and the ninja object is destroyed.
		Engine.Run (1);
		Assert.True (ninja.gameOverDialog.activeSelf);
		Assert.Equal ("1", ninja.gameOverLevelLabel.text);
		Assert.Equal ("100", ninja.gameOverScoreLabel.text);
		Assert.Equal (new [] { "ShowAddsOnGameOver" }, listener.heard);
		Assert.True (ninja == null);

		Engine.Reset ();
		Constants.ResetVariables ();
		PlayerPrefs.SetString ("score_pref", "500");
		OpenMain ();
		Hit (16);
		Assert.Equal ("500", PlayerPrefs.GetString ("score_pref"));
	}

	[Fact]
	public void KillsScoreAndTheTargetRaisesTheLevel () {
		NinjaController ninja = OpenMain ().ninja;
		// Waiting two seconds hides the opening banner, so a banner seen later comes from the
		// level-up.
		Engine.Run (2);
		// Each UpdateScore adds 100. Nine kills leave level_pref unset, and the tenth meets level
		// 1's target of 10, storing level 2 and showing its 20-zombie banner.
		for (int i = 0; i < 9; i++) {
			NotificationCenter.DefaultCenter ().PostNotification (ninja, "UpdateScore");
		}
		Assert.Equal ("900", ninja.scoreLabel.text);
		Assert.Equal ("", PlayerPrefs.GetString ("level_pref"));
		NotificationCenter.DefaultCenter ().PostNotification (ninja, "UpdateScore");
		Assert.Equal ("1000", ninja.scoreLabel.text);
		Assert.Equal ("2", PlayerPrefs.GetString ("level_pref"));
		Assert.True (ninja.levelObject.activeSelf);
		Assert.Equal ("Level 2", ninja.levelLabel.text);
		Assert.Equal ("Kill 20 Zombies", ninja.levelZombieLabel.text);
	}

	[Fact]
	public void HealthPowerUpFillsTheBar () {
		Constants.isSoundOn = true;
		NinjaController ninja = OpenMain ().ninja;
		// Five hits lower the bar, and one IncreasePlayerHealth refills it to 1 and loads the
		// power-up clip.
		Hit (5);
		NotificationCenter.DefaultCenter ().PostNotification (ninja, "IncreasePlayerHealth");
		Assert.Equal (1, ninja.healthBar.value);
		Assert.Same (ninja.powerUpClip, ninja.GetComponent<AudioSource> ().clip);
	}

	[Fact]
	public void CameraStopsNearAWall () {
		NinjaController ninja = OpenMain ().ninja;
		// The camera may move with the ninja at x 0 but not at x -20 or x 25. Returning to 0
		// re-enables it, so the flag is recomputed on each step.
		foreach (var (x, canMove) in new [] { (-20f, false), (0f, true), (25f, false), (0f, true) }) {
			ninja.transform.position = new Vector3 (x, 0, 0);
			Engine.Step ();
			Assert.Equal (canMove, Constants.canMoveCamera);
		}
	}

	static void Move (float axis) {
		CrossPlatformInputManager.SetAxis ("Horizontal", axis);
		Engine.Step ();
	}

	static void Hit (int hits) {
		for (int i = 0; i < hits; i++) {
			NotificationCenter.DefaultCenter ().PostNotification (null, "ChangePlayerHealth");
		}
	}
}
