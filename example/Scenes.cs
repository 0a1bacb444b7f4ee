// The part that Unity's scene files play: builds the menu scene and the main scene in code, with
// the objects and inspector values that the scripts' public fields name. The example and the
// tests use it.
using System.Collections.Generic;
using AssemblyCSharp;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// These are layer numbers. The scripts get masks 1 &lt;&lt; 8 = 256 and 1 &lt;&lt; 9 = 512,
	/// which the stub's Physics2D.OverlapCircle tests with (layerMask &amp; 1 &lt;&lt; g.layer) !=
	/// 0.
	/// </summary>
	public const int GROUND_LAYER = 8;
	public const int ENEMY_LAYER = 9;

	public static MenuSceneController BuildMenu () {
		MenuSceneController menu = Make ("MenuSceneController").AddComponent<MenuSceneController> ();
		// Panels and dialogs start inactive, so activeSelf reads false until a script shows them.
		menu.setttingButtonObject = Hidden ("SettingsPanel");
		menu.imageMusicOn = new Sprite { name = "music_on" };
		menu.imageMusicOff = new Sprite { name = "music_off" };
		menu.imageSoundOn = new Sprite { name = "sound_on" };
		menu.imageSoundOff = new Sprite { name = "sound_off" };
		// The sound button carries both a Button and an Image, and Program reads the sprite
		// through GetComponent<Image>.
		menu.buttonSound = Make ("SoundButton").AddComponent<Button> ();
		menu.buttonSound.gameObject.AddComponent<Image> ();
		// The music button field is the Image itself, whose sprite Program reads directly.
		menu.buttonMusic = Make ("MusicButton").AddComponent<Image> ();
		menu.playButton = Make ("PlayButton");
		// Each tapped button has an AudioSource, so a played click shows as isPlaying.
		menu.playButton.AddComponent<AudioSource> ();
		menu.buttonSettings = Make ("SettingsButton");
		menu.buttonSettings.AddComponent<AudioSource> ();
		menu.clickClip = new AudioClip { name = "click" };
		menu.exitDialog = Hidden ("ExitDialog");
		menu.rateDialog = Hidden ("RateDialog");
		menu.restoreDialog = Hidden ("RestoreDialog");
		menu.bestScoreLabel = Label ("BestScore", "");
		menu.restorButton = Make ("RestoreButton");
		menu.blockAdsBtn = Make ("BlockAdsButton");
		return menu;
	}

	public static MainScene BuildMain () {
		MainScene s = new MainScene ();
		// The ground box is 200 × 1 round (0, -2): x runs from -100 to 100, the top edge is at y =
		// -1.5, and it sits on layer 8.
		s.ground = Make ("Ground", Constants.GROUND_TAG, 0, -2);
		s.ground.layer = GROUND_LAYER;
		s.ground.AddComponent<Collider2D> ().size = new Vector2 (200, 1);

		// Body's collider keeps size zero, so OverlapCircle treats it as a point.
		GameObject ninjaObject = Body ("Ninja", Constants.PLAYER_TAG);
		ninjaObject.AddComponent<Animator> ();
		ninjaObject.AddComponent<AudioSource> ();
		NinjaController ninja = s.ninja = ninjaObject.AddComponent<NinjaController> ();
		// Make sets the parent before localPosition, so these offsets follow the ninja: the
		// checker sits 1 below, and the enemy check and throw position sit 1 ahead on x.
		ninja.groundChecker = Make ("GroundChecker", "Untagged", 0, -1, ninjaObject.transform).transform;
		ninja.enemyCheck = Make ("EnemyCheck", "Untagged", 1, 0, ninjaObject.transform).transform;
		ninja.projectileThrowPosition = Make ("ThrowPosition", "Untagged", 1, 0, ninjaObject.transform).transform;
		ninja.groundLayer = 1 << GROUND_LAYER;
		ninja.enemyLayer = 1 << ENEMY_LAYER;
		ninja.ninjaVelocity = 10;
		// Through the stub's AddForce at mass 1, a force of 1000 adds 1000 × 0.02 = 20 to the y
		// velocity per call.
		ninja.jumpVector = new Vector2 (0, 1000);
		// The walls at x -30 and 40 lie 2 beyond the LeftCollider and RightCollider zones at -28
		// and 38.
		ninja.leftWall = Make ("LeftWall", "Untagged", -30).transform;
		ninja.rightWall = Make ("RightWall", "Untagged", 40).transform;
		// Speeds are ±100, one per side. Prefab takes each projectile out of the running scene, so
		// only copies get Start, Update and movement.
		ninja.rightProjectile = Projectile ("RightProjectile", 100);
		ninja.leftProjectile = Projectile ("LeftProjectile", -100);
		ninja.healthBar = Make ("HealthBar").AddComponent<Slider> ();
		ninja.healthBar.value = 1;
		ninja.scoreLabel = Label ("Score", "0");
		ninja.levelObject = Hidden ("LevelBanner");
		ninja.levelLabel = Label ("LevelLabel", "");
		ninja.levelZombieLabel = Label ("LevelZombieLabel", "");
		ninja.gameOverDialog = Hidden ("GameOverDialog");
		ninja.gameOverScoreLabel = Label ("GameOverScore", "");
		ninja.gameOverLevelLabel = Label ("GameOverLevel", "");
		ninja.jumpClip = new AudioClip { name = "jump" };
		ninja.throwClip = new AudioClip { name = "throw" };
		ninja.diedClip = new AudioClip { name = "died" };
		ninja.powerUpClip = new AudioClip { name = "power_up" };

		GameObject zombie = Body ("Zombie", Constants.ENEMY_TAG);
		zombie.layer = ENEMY_LAYER;
		zombie.AddComponent<AudioSource> ();
		ZombieEnemyController enemy = zombie.AddComponent<ZombieEnemyController> ();
		enemy.shotColor = new Color (1, 0, 0);
		enemy.normalColor = new Color (1, 1, 1);
		enemy.hurtClip = new AudioClip { name = "hurt" };
		// Child order matters: the sprite is added first, so it is child 0 and AttackCollider is
		// child 1, the indexes Program uses.
		GameObject sprite = Make ("ZombieSprite", "Untagged", 0, 0, zombie.transform);
		sprite.AddComponent<Animator> ();
		sprite.AddComponent<SpriteRenderer> ().color = enemy.normalColor;
		// It is made at x 0 on its own and then parented. The stub keeps localPosition when the
		// parent changes, so it sits on the zombie's origin.
		Zone<EnemyAttackController> ("AttackCollider", 0).transform.parent = zombie.transform;
		// Prefab removes the zombie and its children from the scene, and MainScene.Zombie puts
		// copies in.
		s.zombie = Engine.Prefab (zombie);

		s.attackZone = Zone<AttackPositionController> ("AttackPosition", 0);
		s.leftCollider = Zone<PositionChangeController> ("LeftCollider", -28);
		s.rightCollider = Zone<PositionChangeController> ("RightCollider", 38);
		// Destroyer and ArraPowerDestroyer both sit at x 60, past the right wall.
		s.destroyer = Zone<Destroyer> ("Destroyer", 60);

		GameObject crate = Box ("ArraBoxObject");
		// The blast prefab is tagged Blast so Program can find its copies.
		crate.AddComponent<ArraBoxController> ().blastAnim = Engine.Prefab (Make ("Blast", "Blast"));
		GameObject healthBox = Box ("HealthBoxObject");
		healthBox.AddComponent<HealthBoxController> ();
		s.boxes = Make ("PowerBoxGenerator", "Untagged", 5, 6).AddComponent<PowerBoxGenerator> ();
		// The crate comes first, then the health box. Their tags equal the object names, which
		// Program's box search relies on.
		s.boxes.powerBoxArray = new [] { crate, healthBox };

		GameObject blade = Body ("ArraPower", Constants.ARRA_POWER_TAG);
		blade.AddComponent<AudioSource> ();
		blade.AddComponent<ArraPowerController> ().cutterSound = new AudioClip { name = "cutter" };
		s.arraGenerator = Make ("ArraPowerGenerator", "Untagged", -25).AddComponent<ArraPowerGenerator> ();
		s.arraGenerator.arraPower = Engine.Prefab (blade);
		s.arraDestroyer = Zone<ArraPowerDestroyer> ("ArraPowerDestroyer", 60);

		GameObject background = Make ("Background");
		background.AddComponent<Renderer> ();
		s.background = background.AddComponent<Scroll> ();
		s.background.offset = 0.1f;
		return s;
	}

	/// <summary>
	/// Every object goes through here. The tag defaults to Untagged, and x, y are relative to the
	/// parent once one is set.
	/// </summary>
	static GameObject Make (string name, string tag = "Untagged", float x = 0, float y = 0, Transform parent = null) {
		GameObject g = new GameObject (name);
		g.tag = tag;
		g.transform.parent = parent;
		g.transform.localPosition = new Vector3 (x, y, 0);
		return g;
	}

	static GameObject Hidden (string name) {
		GameObject g = Make (name);
		g.SetActive (false);
		return g;
	}

	static Text Label (string name, string text) {
		Text label = Make (name).AddComponent<Text> ();
		label.text = text;
		return label;
	}

	static GameObject Body (string name, string tag) {
		GameObject g = Make (name, tag);
		g.AddComponent<Rigidbody2D> ();
		g.AddComponent<Collider2D> ();
		return g;
	}

	static GameObject Projectile (string name, float speed) {
		GameObject projectile = Body (name, Constants.PROJECTILE_TAG);
		projectile.AddComponent<RightProjectileController> ().projectileSpeed = speed;
		return Engine.Prefab (projectile);
	}

	/// <summary>
	/// A zone is a zero-size collider plus the behaviour, so contacts with zones come only from
	/// Engine.Touch.
	/// </summary>
	static GameObject Zone<T> (string name, float x) where T : MonoBehaviour, new () {
		GameObject zone = Make (name, "Untagged", x);
		zone.AddComponent<Collider2D> ();
		zone.AddComponent<T> ();
		return zone;
	}

	/// <summary>A power box prefab, tagged with its name so that the host finds its copies.</summary>
	static GameObject Box (string name) {
		GameObject box = Make (name, name);
		box.AddComponent<Collider2D> ();
		return Engine.Prefab (box);
	}
}

/// <summary>What the main scene holds, for the host to reach.</summary>
public class MainScene {
	public NinjaController ninja;
	/// <summary>
	/// zombie holds the prefab, which is outside the scene, not a live zombie.
	/// </summary>
	public GameObject ground, zombie, attackZone, leftCollider, rightCollider, destroyer, arraDestroyer;
	public PowerBoxGenerator boxes;
	public ArraPowerGenerator arraGenerator;
	public Scroll background;

	/// <summary>Places a copy of the zombie prefab on the ground's level at x.</summary>
	public GameObject Zombie (float x) {
		// The copy joins the scene with the name Zombie(Clone), and its behaviours start at the
		// next Step.
		return (GameObject)Object.Instantiate (zombie, new Vector3 (x, 0, 0), Quaternion.identity);
	}
}

/// <summary>The host's ear on the notification center: records and prints each message it observes.</summary>
public class Listener : MonoBehaviour {
	/// <summary>
	/// Names are kept in order of arrival, repeats included.
	/// </summary>
	public List<string> heard = new List<string> ();

	/// <summary>
	/// Every call makes a new Listener object in the running scene and registers it once per name.
	/// </summary>
	public static Listener Observe (params string[] names) {
		Listener listener = new GameObject ("Listener").AddComponent<Listener> ();
		foreach (string name in names) {
			NotificationCenter.DefaultCenter ().AddObserver (listener, name);
		}
		return listener;
	}

	void Hear (Notification notification) {
		heard.Add (notification.name);
		// sender is a Component, so its name is that of its GameObject.
		System.Console.WriteLine ("  posted " + notification.name + " by " + notification.sender.name);
	}

	/// <summary>
	/// A post reaches these through SendMessage, which finds a method by the notification's name. A
	/// posted name with no method of that name here is skipped without error.
	/// </summary>
	void CheckMusic (Notification n) { Hear (n); }
	void SetAttackingPosition (Notification n) { Hear (n); }
	void SetDirectionToLeft (Notification n) { Hear (n); }
	void SetDirectionToRight (Notification n) { Hear (n); }
	void ChangePlayerHealth (Notification n) { Hear (n); }
	void UpdateScore (Notification n) { Hear (n); }
	void GenerateArraPower (Notification n) { Hear (n); }
	void PlayBlastSound (Notification n) { Hear (n); }
	void IncreasePlayerHealth (Notification n) { Hear (n); }
	void ShowAddsOnGameOver (Notification n) { Hear (n); }
}
