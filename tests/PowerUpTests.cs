/*
 * Checks the power-up cycle in the main scene: the timed crate spawn, breaking a crate with a
 * projectile, the blade it releases, the collider that clears the blade, and the health crate.
 * These stages share the Constants flags canGeneratePowerBox, isArraPowerGenerated and
 * isHealthPowerGenerated. Several tests set those flags by hand to put the scene in the state a
 * later stage expects. FindBox returns whichever crate tag is present.
 */
using AssemblyCSharp;
using UnityEngine;
using Xunit;

public class PowerUpTests : SceneTest {
	[Fact]
	public void OneBoxComesAfterTenToFifteenSecondsWhileTheGameRuns () {
		MainScene scene = OpenMain ();
		// No crate exists at 9.9 seconds, and by 15.1 seconds one stands at (5, 6).
		Engine.Run (9.9f);
		Assert.Null (FindBox ());
		Engine.Run (5.2f);
		GameObject box = FindBox ();
		Assert.Equal (new Vector3 (5, 6, 0), box.transform.position);
		// Spawning clears canGeneratePowerBox and sets exactly one of the two generated flags,
		// which the exclusive or checks.
		Assert.False (Constants.canGeneratePowerBox);
		Assert.True (Constants.isArraPowerGenerated ^ Constants.isHealthPowerGenerated);
		// A further 60 seconds bring neither a second crate nor a crate of the other kind, and the
		// first one remains.
		Engine.Run (60);
		Assert.Same (box, FindBox ());
		Assert.Null (GameObject.FindGameObjectWithTag (box.tag == "ArraBoxObject" ? "HealthBoxObject" : "ArraBoxObject"));

		Engine.Reset ();
		Constants.ResetVariables ();
		OpenMain ();
		// With isGameOver set, 40 seconds bring no crate.
		Constants.isGameOver = true;
		Engine.Run (40);
		Assert.Null (FindBox ());

		Engine.Reset ();
		Constants.ResetVariables ();
		OpenMain ();
		// While paused, 40 seconds bring no crate. Within 26 seconds after unpausing, which is
		// more than the 15 second bound, a crate appears.
		Constants.isGamePaused = true;
		Engine.Run (40);
		Assert.Null (FindBox ());
		Constants.isGamePaused = false;
		Engine.Run (26);
		Assert.NotNull (FindBox ());
	}

	[Fact]
	public void AProjectileBreaksTheCrateIntoABlastAndABlade () {
		MainScene scene = OpenMain ();
		Listener listener = Listener.Observe ("PlayBlastSound", "GenerateArraPower");
		GameObject crate = Spawn (scene.boxes.powerBoxArray [0], 5, 6);
		// A zombie touching the crate leaves it intact. A projectile breaks it, posting
		// PlayBlastSound then GenerateArraPower, with the blast at the crate's position and the
		// blade at x -25.
		Engine.Touch (Spawn (scene.zombie, 5, 6), crate);
		Assert.False (crate == null);
		Engine.Touch (Spawn (scene.ninja.rightProjectile, 5, 6), crate);
		Assert.True (crate == null);
		Assert.Equal (new [] { "PlayBlastSound", "GenerateArraPower" }, listener.heard);
		Assert.Equal (new Vector3 (5, 6, 0), GameObject.FindGameObjectWithTag ("Blast").transform.position);
		Assert.Equal (new Vector3 (-25, 0, 0), GameObject.FindGameObjectWithTag ("ArraPower").transform.position);
		Assert.False (Constants.canGeneratePowerBox);
	}

	[Fact]
	public void BladeFliesAndSpinsWithItsSoundOnlyWhenSoundIsOn () {
		MainScene scene = OpenMain ();
		GameObject blade = Spawn (scene.arraGenerator.arraPower, -25);
		blade.GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, 2);
		Engine.Step ();
		// Each step sets the blade's horizontal speed back to 30, keeps the vertical 2 and turns
		// it a further -10 degrees about z.
		Assert.Equal (new Vector2 (30, 2), blade.GetComponent<Rigidbody2D> ().velocity);
		Quaternion turn = Quaternion.AngleAxis (-10, new Vector3 (0, 0, 1));
		Assert.Equal (turn.z, blade.transform.rotation.z, 4);
		Engine.Step ();
		Assert.Equal ((turn * turn).z, blade.transform.rotation.z, 4);
		Assert.False (blade.GetComponent<AudioSource> ().isPlaying);

		// With sound off the blade is silent, and with sound on it plays a looping sound after one
		// step.
		Constants.isSoundOn = true;
		AudioSource cutter = Spawn (scene.arraGenerator.arraPower, -25).GetComponent<AudioSource> ();
		Engine.Step ();
		Assert.True (cutter.isPlaying && cutter.loop);
	}

	[Fact]
	public void ArraPowerDestroyerRemovesTheBladeAndLetsANewBoxCome () {
		MainScene scene = OpenMain ();
		Constants.isArraPowerGenerated = true;
		Constants.canGeneratePowerBox = false;
		GameObject projectile = Spawn (scene.ninja.rightProjectile, 60), blade = Spawn (scene.arraGenerator.arraPower, 60);
		// The blade destroyer ignores projectiles. The blade touching it is destroyed, which
		// clears isArraPowerGenerated and re-enables crate generation.
		Engine.Touch (projectile, scene.arraDestroyer);
		Assert.False (projectile == null || Constants.canGeneratePowerBox);
		Engine.Touch (blade, scene.arraDestroyer);
		Assert.True (blade == null);
		Assert.False (Constants.isArraPowerGenerated);
		Assert.True (Constants.canGeneratePowerBox);
	}

	[Fact]
	public void AProjectileBreaksTheHealthBoxAndFillsTheBar () {
		MainScene scene = OpenMain ();
		Constants.isHealthPowerGenerated = true;
		Constants.canGeneratePowerBox = false;
		// Breaking a health crate fills the bar from 0.3 to 1 and resets the flags the same way as
		// clearing a blade.
		scene.ninja.healthBar.value = 0.3f;
		GameObject box = Spawn (scene.boxes.powerBoxArray [1], 5, 6);
		Engine.Touch (Spawn (scene.ninja.rightProjectile, 5, 6), box);
		Assert.Equal (1, scene.ninja.healthBar.value);
		Assert.True (box == null);
		Assert.False (Constants.isHealthPowerGenerated);
		Assert.True (Constants.canGeneratePowerBox);
	}

	[Fact]
	public void BackgroundScrollsWithTime () {
		MainScene scene = OpenMain ();
		// Running until Time.time reaches 12 seconds and stepping once gives a texture offset of
		// 0.2 in x.
		Engine.Run (12 - Time.time);
		Engine.Step ();
		Assert.Equal (0.2f, scene.background.GetComponent<Renderer> ().material.mainTextureOffset.x, 4);
	}

	static GameObject FindBox () {
		return GameObject.FindGameObjectWithTag ("ArraBoxObject") ?? GameObject.FindGameObjectWithTag ("HealthBoxObject");
	}
}
