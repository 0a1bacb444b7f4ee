/*
 * Controls the player in the game scene. FixedUpdate runs the ground and enemy overlap checks,
 * moves the body from the horizontal input axis, flips facing with a 180° rotation, and sets
 * Constants.canMoveCamera from the distances to two wall markers. Jump and fire presses start
 * short Invoke chains that step animator flags or spawn a projectile. Start registers for health,
 * score and health-pickup notifications. Enough kills save and show the next level, and an empty
 * health bar ends the game, keeps a higher best score and shows the game-over dialog.
 */
using UnityEngine;
using UnitySampleAssets.CrossPlatformInput;
using UnityEngine.UI;
using AssemblyCSharp;

public class NinjaController : MonoBehaviour {

	public Transform groundChecker;
	public bool isGrounded;
	public LayerMask groundLayer;
	public LayerMask enemyLayer;
	public float ninjaVelocity;
	public Vector2 jumpVector;
	public Transform leftWall;
	public Transform rightWall;
	public GameObject leftProjectile;
	public GameObject rightProjectile;
	public Transform projectileThrowPosition;
	public Slider healthBar;
	public Text scoreLabel;
	public GameObject levelObject;
	public Text levelLabel;
	public Text levelZombieLabel;
	public GameObject gameOverDialog;
	public Text gameOverScoreLabel;
	public Text gameOverLevelLabel;
	public AudioClip jumpClip;
	public AudioClip throwClip;
	public AudioClip diedClip;
	public AudioClip powerUpClip;
	public bool isEnemyNear;
	public Transform enemyCheck;
	private Animator ninjaAnimator;
	private bool isDirectionLeft;
	private bool isFireButtonPressed;
	private float enemyCheckRadius = 4;
	private float radius = 2;
	private int playerHealth;
	private bool isPlayerDead;
	private int scorePoints;
	private int LEVEL;
	private int zombieCount;
	private int MAX_ZOMBIES = 10;
	private AudioSource ninjaAudioSource;

	// Use this for initialization
	void Start()
	{
		ShowLevel ();
		ninjaAudioSource = GetComponent<AudioSource> ();
		ninjaAnimator = GetComponent<Animator> ();
		NotificationCenter.DefaultCenter ().AddObserver (this, Constants.CHANGE_PLAYER_HEALTH);
		NotificationCenter.DefaultCenter ().AddObserver (this, Constants.UPADATE_SCORE);
		NotificationCenter.DefaultCenter ().AddObserver (this, Constants.INCREASE_PLAYER_HEALTH);
	}

	// Update is called once per frame
	void Update () {
	}

	void FixedUpdate(){
		isGrounded = Physics2D.OverlapCircle (groundChecker.position, radius, groundLayer);
		isEnemyNear = Physics2D.OverlapCircle (enemyCheck.position, enemyCheckRadius, enemyLayer);
		if (isGrounded) {
			ninjaAnimator.SetBool (Constants.NINJA_FALLING, false);
			ninjaAnimator.SetBool (Constants.NINJA_IN_AIR_JUMP, false);
		}
		ninjaAnimator.SetBool (Constants.NINJA_ANIM_IS_GROUNDED, isGrounded);
		// Input is ignored when the game is over or paused and during a throw, so the body keeps
		// its current velocity at those times.
		if (!Constants.isGameOver && !Constants.isGamePaused && !isFireButtonPressed) {
			// Axis values beyond ±0.1 move the body at ninjaVelocity and keep its vertical speed.
			// The facing flips only when the direction actually changes.
			if (CrossPlatformInputManager.GetAxis ("Horizontal") > 0.1f) {
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (ninjaVelocity, GetComponent<Rigidbody2D> ().velocity.y);
				ninjaAnimator.SetFloat (Constants.NINJA_ANIM_VELOCITY, 1);
				ninjaAnimator.SetInteger (Constants.NINJA_ANIM_IDLE_VELOCITY, 1);
				if (isDirectionLeft) {
					SetNormalPosition ();
					isDirectionLeft = false;
				}
			}
			else if (CrossPlatformInputManager.GetAxis ("Horizontal") < -0.1f) {
				if (!isDirectionLeft) {
					SetPlayerLeftPosition ();
					isDirectionLeft = true;
				}
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (-ninjaVelocity, GetComponent<Rigidbody2D> ().velocity.y);
				ninjaAnimator.SetFloat (Constants.NINJA_ANIM_VELOCITY, 1);
				ninjaAnimator.SetInteger (Constants.NINJA_ANIM_IDLE_VELOCITY, 1);
			}
			else if (CrossPlatformInputManager.GetAxis ("Horizontal") == 0) {
				GetComponent<Rigidbody2D> ().velocity = new Vector2 (0, GetComponent<Rigidbody2D> ().velocity.y);
				ninjaAnimator.SetInteger (Constants.NINJA_ANIM_IDLE_VELOCITY, 0);
			}
		}
		float rightWallDistance = Vector3.Distance (rightWall.position, transform.position);
		float leftWallDistance = Vector3.Distance (leftWall.position, transform.position);
		// The camera flag turns on only when the player is more than 15 units from the left marker
		// and more than 22 from the right. Being near exactly one marker turns it off, and other
		// combinations, including exact threshold values, leave it as it is.
		if (leftWallDistance < 15 && rightWallDistance > 22 &&  Constants.canMoveCamera) {
			Constants.canMoveCamera = false;
		} else if (leftWallDistance > 15 && rightWallDistance < 22 && Constants.canMoveCamera) { 
			Constants.canMoveCamera = false;
		} else if (leftWallDistance > 15 && rightWallDistance > 22 && !Constants.canMoveCamera) { 
			Constants.canMoveCamera = true;
		}
		ninjaAnimator.SetBool (Constants.ENEMY_ANIM_IS_NEAR, false);
	}

	private void ShowLevel(){
		zombieCount = 0;
		if (!PlayerPrefs.GetString (Constants.PREF_LEVEL).Equals (string.Empty)) {
			string leveltext = PlayerPrefs.GetString (Constants.PREF_LEVEL);
			int MIN_ZOMBIES = 10;
			levelLabel.text = "Level " + leveltext;
			// Levels 2 to 7 need 10 kills plus 5 per level number: level 3 loops three times and
			// gives 25, and level 7 gives 45. Level 1 needs 10, and anything above 7 is capped at
			// 50. A level of 0 or below matches no branch and keeps the previous target.
			if (int.Parse (leveltext) > 1 && int.Parse (leveltext) <= 7) {
				for (int i = 0; i < int.Parse (leveltext); i++) {
					MIN_ZOMBIES = MIN_ZOMBIES + 5;
				}
				MAX_ZOMBIES = MIN_ZOMBIES;
				levelZombieLabel.text = "Kill " + MIN_ZOMBIES + " Zombies";
			} else if (int.Parse (leveltext) == 1) {
				LEVEL = 1;
				levelLabel.text = "Level 1";
				levelZombieLabel.text = "Kill 10 Zombies";
				MAX_ZOMBIES = 10;
			} else if (int.Parse (leveltext) > 7) {
				levelLabel.text = "Level " + leveltext;
				levelZombieLabel.text = "Kill 50 Zombies";
				MIN_ZOMBIES = 50;
				MAX_ZOMBIES = 50;
			}


			LEVEL = int.Parse (leveltext);
			Constants.level = LEVEL;
			levelObject.SetActive (true);
			Constants.isLevelShowing = true;
			Invoke ("DisableLevelObject", 2);
		} else {
			LEVEL = 1;
			Constants.level = 1;
			levelLabel.text = "Level 1";
			levelZombieLabel.text = "Kill 10 Zombies";
			levelObject.SetActive (true);
			Constants.isLevelShowing = true;
			Invoke ("DisableLevelObject", 2);
			Debug.Log ("Enter in the show dialog 2");
		}
	}

	private void DisableLevelObject(){
		levelObject.SetActive (false);
		Constants.isLevelShowing = false;
	}

	private void SetNormalPosition(){
		transform.rotation = Quaternion.AngleAxis (0, Vector3.up);
	}

	private void SetPlayerLeftPosition(){
		transform.rotation = Quaternion.AngleAxis (180, Vector3.up);
	}

	public void ClickOnJumpButton(){
		// A jump needs the ground check from the last physics step. jumpVector is applied once
		// with ForceMode2D.Force. The animator switches to the in-air state after 0.1 s and to
		// falling 0.3 s after that, and landing clears both flags in FixedUpdate.
		if (isGrounded && !Constants.isGameOver && !Constants.isGamePaused) {
			GetComponent<Rigidbody2D> ().AddForce (jumpVector, ForceMode2D.Force);
			Invoke ("ChangeJumpAnimToAir", 0.1f);
			PlayAudio (jumpClip);
		}
	}

	private void ChangeJumpAnimToAir(){
		ninjaAnimator.SetBool (Constants.NINJA_IN_AIR_JUMP, true);
		ninjaAnimator.SetBool (Constants.NINJA_FALLING, false);
		Invoke ("ChangeAirAnimToFall", 0.3f);
	}

	private void ChangeAirAnimToFall(){
		ninjaAnimator.SetBool (Constants.NINJA_IN_AIR_JUMP, false);
		ninjaAnimator.SetBool (Constants.NINJA_FALLING, true);
	}

	private void IncreasePlayerHealth(){
		healthBar.value = 1;
		PlayAudio (powerUpClip);
	}

	private void GenerateProjectile(){
		PlayAudio (throwClip);
		if (isDirectionLeft) {
			GameObject projectileLeft = Instantiate (leftProjectile, projectileThrowPosition.position, Quaternion.identity)as GameObject;
			projectileLeft.transform.rotation = Quaternion.AngleAxis (180, Vector2.up);
		} else {
			Instantiate (rightProjectile, projectileThrowPosition.position, Quaternion.identity);
		}
		// Clearing the flag here lets movement resume once the projectile is out, even if the
		// button is still held.
		isFireButtonPressed = false;
	}

	public void ClickOnFireButton(){
		if (!Constants.isGameOver && !Constants.isGamePaused) {
			isFireButtonPressed = true;
			ninjaAnimator.SetBool (Constants.NINJA_ANIM_THROW_PRESSED, true);
			ninjaAnimator.SetInteger (Constants.NINJA_ANIM_IDLE_VELOCITY, 0);
			Invoke ("GenerateProjectile", 0.1f);
		}
	}

	public void ClickUpFireBtn(){
		isFireButtonPressed = false;
		ninjaAnimator.SetBool (Constants.NINJA_ANIM_THROW_PRESSED, false);
		ninjaAnimator.SetInteger (Constants.NINJA_ANIM_IDLE_VELOCITY, 1);
	}

	private void ChangePlayerHealth(Notification notification){
		playerHealth = playerHealth + 1;
		// Each call takes 0.07 off the health bar until it is at or below zero. Starting from 1,
		// the 15th call brings it to zero or below (1 - 15 × 0.07 = -0.05 before any clamping),
		// and the next call ends the game.
		if (healthBar.value <= 0) {
			Constants.isGameOver = true;
			isPlayerDead = true;
			transform.position = new Vector3 (transform.position.x, -4, transform.position.z);
			ninjaAnimator.SetBool (Constants.NINJA_ANIM_IS_NINJA_DIED, isPlayerDead);
			Invoke ("DestroyPlayer", 1);
			SaveLastScore ();
			PlayAudio (diedClip);
		} else {
			healthBar.value = healthBar.value - 0.07f;
		}
	}

	private void SaveLastScore(){
		// The score label is parsed back to an int, so it must hold only digits. The best score is
		// overwritten only when the new one is higher, and a missing saved score counts as 0.
		int lastScore = int.Parse (scoreLabel.text);
		int storeScore = 0;
		if (!PlayerPrefs.GetString (Constants.PREF_SCORE).Equals (string.Empty)) {
			storeScore = int.Parse (PlayerPrefs.GetString (Constants.PREF_SCORE));
		} else {
			storeScore = 0;
		}
		if (lastScore > storeScore) {
			PlayerPrefs.SetString (Constants.PREF_SCORE, lastScore.ToString());
		}
	}

	private void PlayAudio(AudioClip clip){
		if (Constants.isSoundOn) {
			ninjaAudioSource.clip = clip;
			ninjaAudioSource.Play ();
			ninjaAudioSource.loop = false;
		}
	}

	private void UpdateScore(){
		zombieCount = zombieCount + 1;
		// Each kill adds 100 points. When the kill count reaches MAX_ZOMBIES, the count resets. If
		// the level banner is not showing, the next level is saved and ShowLevel recomputes the
		// target: at level 2, the 20th kill stores level 3 and the target becomes 25. If the
		// banner is showing, that batch of kills passes without advancing.
		if (zombieCount >= MAX_ZOMBIES) {
			Debug.Log ("Enter in the show dialog 1 Zombie count : " + zombieCount + " MAX ZOMBIES: " + MAX_ZOMBIES);
			zombieCount = 0;
			if (!Constants.isLevelShowing) {
				int currentLevel = LEVEL + 1;
				PlayerPrefs.SetString (Constants.PREF_LEVEL, currentLevel.ToString ());
				ShowLevel ();
				Constants.isLevelShowing = true;
				Debug.Log ("Enter in the show dialog update Score Method");
			}
		}
		scorePoints = scorePoints + 100;
		scoreLabel.text = scorePoints.ToString ();
	}

	private void DestroyPlayer(){
		// Fills the game-over dialog with the level number and the final score label, then
		// deactivates and destroys this object.
		NotificationCenter.DefaultCenter ().PostNotification (this, Constants.SHOW_ADD_ON_GAME_OVER);
		gameOverDialog.SetActive (true);
		gameOverLevelLabel.text = LEVEL.ToString ();
		gameOverScoreLabel.text = scoreLabel.text;
		gameObject.SetActive (false);
		Destroy (gameObject);
	}
}
