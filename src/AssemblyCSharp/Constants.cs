/*
 * Holds game-wide state as static fields that every script reads and writes directly, plus string
 * keys for tags, preferences, notification names and animator parameters. A struck power box
 * clears canGeneratePowerBox, and ArraPowerDestroyer sets it back to true when it removes an arra
 * power. ResetVariables restores the per-round flags.
 */
using UnityEngine;
namespace AssemblyCSharp
{
	public class Constants
	{
		public static bool canMoveCamera = true;

		/// <summary>
		/// When false, a power box has been hit and its arra power is still in play.
		/// </summary>
		public static bool canGeneratePowerBox = true;

		public static bool isGameOver = false;

		public static bool isGamePaused = false;

		public static bool isTutorialShowing = false;

		public static bool isLevelShowing = false;

		public static bool isHealthPowerGenerated = false;

		public static bool isArraPowerGenerated = false;

		public static bool isMusicOn = false;

		/// <summary>
		/// Read once in ArraPowerController.Start, so changing it later does not start or stop a
		/// cutter sound that is already playing.
		/// </summary>
		public static bool isSoundOn = false;

		public static int level = 0;

		public static int showAds = 0;

		/// <summary>
		/// ArraBoxController and Destroyer compare collider tags against this value, so it must
		/// match the projectile objects' tag exactly.
		/// </summary>
		public const string PROJECTILE_TAG = "Projectile";

		public const string PLAYER_TAG = "Ninja";

		public const string ATTACK_SWORD = "Sword";

		public const string ENEMY_ATTACK_COLLIDER = "EnemyAttackCollider";

		public const string POSITION_CHANGE_COLIDER = "PositionChange";

		public const string ENEMY_TAG = "Enemy";

		public const string GROUND_TAG = "Ground";

		/// <summary>
		/// ArraPowerDestroyer removes only colliders carrying this tag.
		/// </summary>
		public const string ARRA_POWER_TAG = "ArraPower";

		public const string PREF_LEVEL = "level_pref";

		public const string PREF_SCORE = "score_pref";

		public const string PREF_MUSIC = "pref_music";

		public const string PREF_MUSIC_ON = "pref_music_on";

		public const string PREF_MUSIC_OFF = "pref_music_off";

		public const string PREF_SOUND_ON = "pref_sound_on";

		public const string PREF_SOUND_OFF = "pref_sound_off";

		public const string PREF_SOUND = "pref_sound";

		public const string PREF_RATE = "pref_rate";

		public const string PREF_CHECK_ADS = "Block_ads";

		// Constants for notification
		public const string SET_ENEMY_RIGHT_DIRECTION = "SetDirectionToRight";

		public const string SET_ENEMY_LEFT_DIRECTION = "SetDirectionToLeft";

		public const string IS_ENEMY_ATTACK_POSITION_ARRIVED = "SetAttackingPosition";

		public const string CHANGE_ENEMY_HEALTH = "ChangeEnemyHealth";

		public const string CHANGE_PLAYER_HEALTH = "ChangePlayerHealth";

		public const string UPADATE_SCORE = "UpdateScore";

		/// <summary>
		/// ArraBoxController posts this name, ArraPowerGenerator observes it, and it is spelled the
		/// same as that class's GenerateArraPower method.
		/// </summary>
		public const string GENERATE_ARRA_POWER = "GenerateArraPower";

		public const string GENERATE_POWER_BOX = "GeneratePowerBox";

		public const string INCREASE_PLAYER_HEALTH = "IncreasePlayerHealth";

		public const string CHECK_MUSIC = "CheckMusic";

		public const string SHOW_ADD_ON_GAME_OVER = "ShowAddsOnGameOver";

		public const string PLAY_BLAST_SOUND = "PlayBlastSound";

		//Constants for Animations
		public const string NINJA_ANIM_IS_GROUNDED = "isGrounded";

		public const string NINJA_ANIM_VELOCITY = "velocity";

		public const string NINJA_ANIM_THROW_PRESSED = "isThrowPressed";

		public const string NINJA_ANIM_IS_NINJA_DIED = "isNinjaDied";

		public const string NINJA_ANIM_NINJA_BULLET = "ninjaBullet";

		public const string NINJA_ANIM_IDLE_VELOCITY = "idleVelocity";

		public const string NINJA_IN_AIR_JUMP = "isJumpStart";

		public const string NINJA_FALLING = "IsFalling";


		/// <summary>
		/// Same string as NINJA_ANIM_VELOCITY, so both name an animator parameter called
		/// "velocity".
		/// </summary>
		public const string ENEMY_ANIM_VELOCITY = "velocity";

		public const string ENEMY_ANIM_ATTACKING_POSITION = "isAttackingPosition";

		public const string ENEMY_ANIM_DIED = "isEnemyDied";

		public const string ENEMY_ANIM_GAME_OVER = "isGameOver";

		public const string ENEMY_ANIM_IS_RIGHT = "isRight";

		public const string ENEMY_ANIM_IS_LEFT = "isLeft";

		public const string ENEMY_ANIM_IS_NEAR = "isEnemyNear";

		/// <summary>
		/// Leaves level, showAds, isMusicOn and isSoundOn unchanged, so the level and sound
		/// settings keep their values across a reset.
		/// </summary>
		public static void ResetVariables() {
			canMoveCamera = true;
			isGameOver = false;
			isGamePaused = false;
			isTutorialShowing = false;
			isLevelShowing = false;
			isArraPowerGenerated = false;
			isHealthPowerGenerated = false;
			// Lets a new power box be hit and produce an arra power again.
			canGeneratePowerBox = true;
		}
	}
}
