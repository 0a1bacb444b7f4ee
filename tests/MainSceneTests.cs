/*
 * Drives the main scene through scripted frames and contacts to check zombie chasing, kills and
 * scoring, and the trigger colliders around the level. Each test opens a fresh scene through
 * SceneTest and spawns prefabs from the MainScene handles at chosen x positions. It then uses
 * Engine.Touch, Step and Run to produce contacts and elapsed time before asserting on velocities,
 * rotations, animator flags, labels and posted notification names. Several tests change Constants
 * flags between steps, so the order of touches, steps and flag changes is part of what each case
 * checks.
 */
using AssemblyCSharp;
using UnityEngine;
using Xunit;

public class MainSceneTests : SceneTest {
	[Fact]
	public void ZombiesChaseFromTheGroundAndStopWithinFourUnits () {
		MainScene scene = OpenMain ();
		// The two zombies start 15 units on either side of the origin, so their expected
		// velocities have opposite signs.
		GameObject right = Spawn (scene.zombie, 15), left = Spawn (scene.zombie, -15);
		// After 0.2 seconds without ground contact, the right zombie is still at x 15, so the
		// chase waits for a ground touch.
		Engine.Run (0.2f);
		Assert.Equal (15, right.transform.position.x);
		Engine.Touch (right, scene.ground);
		Engine.Touch (left, scene.ground);
		Engine.Step ();
		// Both zombies get a speed of 5 toward the origin: -5 for the right one and +5 for the
		// left one.
		Assert.Equal (-5, right.GetComponent<Rigidbody2D> ().velocity.x);
		Assert.Equal (5, left.GetComponent<Rigidbody2D> ().velocity.x);
		// A y rotation component near 0 means the child sprite is unturned, and near 1 means a
		// half turn about y, so the left zombie's sprite faces the other way.
		Assert.Equal (0, right.transform.GetChild (0).rotation.y, 3);
		Assert.Equal (1, left.transform.GetChild (0).rotation.y, 3);
		Engine.Run (4);
		// Four seconds at speed 5 would cover 20 units, far more than the 11 from x 15 to x 4.
		// Ending between 3.8 and 4 with zero velocity therefore shows a stop, not a run out of
		// time.
		Assert.InRange (right.transform.position.x, 3.8f, 4);
		Assert.Equal (0, right.GetComponent<Rigidbody2D> ().velocity.x);
		Assert.True (right.transform.GetChild (0).GetComponent<Animator> ().GetBool ("isAttackingPosition"));

		// This zombie is grounded and chasing before the game-over flag is set, so the next step
		// must zero its velocity and raise isGameOver on its animator.
		GameObject walker = Spawn (scene.zombie, 30);
		Engine.Step ();
		Engine.Touch (walker, scene.ground);
		Engine.Step ();
		Constants.isGameOver = true;
		Engine.Step ();
		Assert.Equal (0, walker.GetComponent<Rigidbody2D> ().velocity.x);
		Assert.True (walker.transform.GetChild (0).GetComponent<Animator> ().GetBool ("isGameOver"));
	}

	[Fact]
	public void TwoProjectilesOrOneBladeKillAndScoreOnce () {
		// Sound is switched on so the hit sound on the zombie's AudioSource can be asserted.
		Constants.isSoundOn = true;
		MainScene scene = OpenMain ();
		GameObject zombie = Spawn (scene.zombie, 10);
		Engine.Step ();
		GameObject first = Spawn (scene.ninja.rightProjectile, 9);
		Engine.Touch (first, zombie);
		// Unity's overloaded equality makes a destroyed object compare equal to null, which is how
		// removal is checked here.
		Assert.True (first == null);
		Assert.Equal (new Color (1, 0, 0), zombie.transform.GetChild (0).GetComponent<SpriteRenderer> ().color);
		Assert.True (zombie.GetComponent<AudioSource> ().isPlaying);
		// One hit tints the sprite red but does not score. The second projectile scores 100 and
		// the third leaves it at 100, so each kill is counted once.
		Assert.Equal ("0", scene.ninja.scoreLabel.text);
		Engine.Touch (Spawn (scene.ninja.rightProjectile, 9), zombie);
		Engine.Touch (Spawn (scene.ninja.rightProjectile, 9), zombie);
		Assert.Equal ("100", scene.ninja.scoreLabel.text);
		// At 0.48 seconds after the kill the body has dropped to y -1.25 and still exists, and one
		// more step removes it.
		Engine.Run (0.48f);
		Assert.Equal (-1.25f, zombie.transform.position.y);
		Assert.False (zombie == null);
		Engine.Step ();
		Assert.True (zombie == null);

		zombie = Spawn (scene.zombie, 10);
		Engine.Step ();
		// A single blade contact kills at once: the score goes from 100 to 200 and the zombie is
		// gone within half a second.
		Engine.Touch (Spawn (scene.arraGenerator.arraPower, 9), zombie);
		Assert.Equal ("200", scene.ninja.scoreLabel.text);
		Engine.Run (0.5f);
		Assert.True (zombie == null);
	}

	[Fact]
	public void EnemyAttackColliderHurtsOnlyTheNinja () {
		MainScene scene = OpenMain ();
		GameObject zombie = Spawn (scene.zombie, 2);
		// Child 1 of the zombie is its attack collider. Another zombie touching it leaves the bar
		// at 1, while the ninja touching it takes 0.07 off.
		GameObject attack = zombie.transform.GetChild (1).gameObject;
		Engine.Touch (Spawn (scene.zombie, 3), attack);
		Assert.Equal (1, scene.ninja.healthBar.value);
		Engine.Touch (scene.ninja.gameObject, attack);
		Assert.Equal (0.93f, scene.ninja.healthBar.value, 4);
	}

	[Fact]
	public void AttackPositionZonePostsForEnemiesOnly () {
		MainScene scene = OpenMain ();
		// Listener collects the observed notification names in arrival order, which the array
		// comparisons rely on.
		Listener listener = Listener.Observe ("SetAttackingPosition");
		// The ninja entering the zone posts nothing, and only a spawned zombie posts
		// SetAttackingPosition.
		Engine.Touch (scene.ninja.gameObject, scene.attackZone);
		Assert.Empty (listener.heard);
		Engine.Touch (Spawn (scene.zombie, 0), scene.attackZone);
		Assert.Equal (new [] { "SetAttackingPosition" }, listener.heard);
	}

	[Fact]
	public void PositionChangeCollidersTurnEnemiesByTheirName () {
		MainScene scene = OpenMain ();
		Listener listener = Listener.Observe ("SetDirectionToRight", "SetDirectionToLeft");
		// The ninja's touch posts nothing. The zombie at the left collider posts
		// SetDirectionToRight and the one at the right collider posts SetDirectionToLeft, in touch
		// order.
		Engine.Touch (scene.ninja.gameObject, scene.leftCollider);
		Engine.Touch (Spawn (scene.zombie, -28), scene.leftCollider);
		Engine.Touch (Spawn (scene.zombie, 38), scene.rightCollider);
		Assert.Equal (new [] { "SetDirectionToRight", "SetDirectionToLeft" }, listener.heard);
	}

	[Fact]
	public void DestroyerRemovesOnlyProjectiles () {
		MainScene scene = OpenMain ();
		// Both objects sit at x 60 by the destroyer, and only the projectile is removed.
		GameObject zombie = Spawn (scene.zombie, 60), projectile = Spawn (scene.ninja.rightProjectile, 60);
		Engine.Touch (zombie, scene.destroyer);
		Engine.Touch (projectile, scene.destroyer);
		Assert.False (zombie == null);
		Assert.True (projectile == null);
	}

	[Fact]
	public void ProjectileKeepsItsHorizontalSpeed () {
		MainScene scene = OpenMain ();
		Rigidbody2D body = Spawn (scene.ninja.rightProjectile, 1).GetComponent<Rigidbody2D> ();
		// On the next step the horizontal speed is set back to 100 while the vertical 3 is kept.
		body.velocity = new Vector2 (0, 3);
		Engine.Step ();
		Assert.Equal (new Vector2 (100, 3), body.velocity);
	}

	[Fact]
	public void ResetVariablesKeepsSettingsAndLevel () {
		// Every run flag is set opposite to its reset value, and settings, level and ad counter
		// get values ResetVariables must leave alone.
		Constants.isGameOver = Constants.isGamePaused = Constants.isLevelShowing = Constants.isTutorialShowing = true;
		Constants.isArraPowerGenerated = Constants.isHealthPowerGenerated = true;
		Constants.canMoveCamera = Constants.canGeneratePowerBox = false;
		Constants.isMusicOn = Constants.isSoundOn = true;
		Constants.level = 4;
		Constants.showAds = 2;
		Constants.ResetVariables ();
		Assert.False (Constants.isGameOver || Constants.isGamePaused || Constants.isLevelShowing || Constants.isTutorialShowing);
		Assert.False (Constants.isArraPowerGenerated || Constants.isHealthPowerGenerated);
		Assert.True (Constants.canMoveCamera && Constants.canGeneratePowerBox);
		Assert.True (Constants.isMusicOn && Constants.isSoundOn);
		Assert.Equal (4, Constants.level);
		Assert.Equal (2, Constants.showAds);
	}

	[Fact]
	public void NotificationsReachLiveObserversOnly () {
		NinjaController ninja = OpenMain ().ninja;
		// The first UpdateScore, sent with a null sender, raises the label to 100. After the ninja
		// is destroyed, a second post must leave it unchanged.
		NotificationCenter.DefaultCenter ().PostNotification (null, "UpdateScore");
		Assert.Equal ("100", ninja.scoreLabel.text);
		Object.Destroy (ninja.gameObject);
		NotificationCenter.DefaultCenter ().PostNotification (null, "UpdateScore");
		Assert.Equal ("100", ninja.scoreLabel.text);
	}
}
