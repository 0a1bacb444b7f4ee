/*
 * Drives a 2D enemy that walks toward the player-tagged object on each physics step once it has
 * touched ground, and stops within 4 units to switch its animator to attacking. Trigger contacts
 * feed its state: ground contact enables movement, projectiles count hits through
 * ChangeEnemyHealth, and a power-tagged trigger kills at once. Either kind of kill posts the score
 * notification once and sets isEnemyDied, after which FixedUpdate sinks the body and schedules
 * DestroyEnemy. Global flags in Constants (game over, pause, level, sound) are read on every step,
 * so game over halts the enemy wherever it stands.
 */
using UnityEngine;
using UnityEngine.UI;
using AssemblyCSharp;

public class ZombieEnemyController : MonoBehaviour {

    public int rotationSpeed = 1;

    /// <summary>
    /// Tint shown on the sprite for 0.2 s after a hit; normalColor is put back by
    /// SetSpriteToNoramlColor.
    /// </summary>
    public Color shotColor;
    public Color normalColor;

    public AudioClip hurtClip;

    private GameObject playerObject;
    private Animator enemyAnimator;

    private bool isLeftDirection = false;
    private bool isAttackingPosition = false;

    private bool isGroundTouched = false;

    private int enemyHealth = 0;

    private bool isEnemyDied = false;

    private GameObject enemyObject;

    /// <summary>
    /// Holds the last result of GetEnemyVelocity and is rewritten on every call.
    /// </summary>
    private float enemyVelocity = 0f;

    private AudioSource enemyAudioSource;

    // Use this for initialization
    void Start () {
        enemyAudioSource = GetComponent<AudioSource>();
        // The first child holds the Animator and SpriteRenderer, so flipping and tinting act on it
        // while the Rigidbody2D stays on this root object.
        enemyObject = transform.GetChild(0).gameObject;
        enemyAnimator = enemyObject.GetComponent<Animator>();
        // If the game is already over at spawn, the player and observer are never set up.
        if (!Constants.isGameOver)
        {
            playerObject = GameObject.FindGameObjectWithTag(Constants.PLAYER_TAG);
            NotificationCenter.DefaultCenter().AddObserver(this, Constants.IS_ENEMY_ATTACK_POSITION_ARRIVED);
        }
    }
	
	// Update is called once per frame
	void Update () {
        
	}

    void FixedUpdate()
    {
        if (!Constants.isGameOver && !Constants.isGamePaused)
        {
            // Both values come from the root, whose rotation is never changed here, so flipping
            // the child does not invert the sign of relativePoint.x.
            float distance = Vector3.Distance(playerObject.transform.position, transform.position);

            Vector3 relativePoint = transform.InverseTransformPoint(playerObject.transform.position);

            if (isGroundTouched && !isEnemyDied)
            {
                // Beyond 4 units the enemy chases; at 4 or less it stops and attacks. For example,
                // a distance of exactly 4.0 takes the else branch.
                if (distance > 4)
                {
                    isAttackingPosition = false;
                    enemyAnimator.SetInteger(Constants.ENEMY_ANIM_VELOCITY, 1);
                    enemyAnimator.SetBool(Constants.ENEMY_ANIM_ATTACKING_POSITION, isAttackingPosition);

                    // Positive local x means the player is to the right, so the enemy moves right
                    // and turns its child 180 degrees about Y to face that way.
                    if (relativePoint.x > 0.0f)
                    {
                        // Only horizontal velocity is set; the current vertical velocity is kept
                        // so that gravity and falling continue.
                        GetComponent<Rigidbody2D>().velocity = new Vector2(GetEnemyVelocity(), GetComponent<Rigidbody2D>().velocity.y);
                        enemyObject.transform.rotation = Quaternion.AngleAxis(180, Vector3.up);
                    }
                    else
                    {
                        GetComponent<Rigidbody2D>().velocity = new Vector2(-GetEnemyVelocity(), GetComponent<Rigidbody2D>().velocity.y);
                        enemyObject.transform.rotation = Quaternion.AngleAxis(0, Vector3.up);
                    }
                }
                else
                {
                    GetComponent<Rigidbody2D>().velocity = new Vector2(0, GetComponent<Rigidbody2D>().velocity.y);
                    // The animator gets the flag before it is set to true, so on the first step in
                    // range it still gets the false left by the chase branch and switches on the
                    // next step.
                    enemyAnimator.SetBool(Constants.ENEMY_ANIM_ATTACKING_POSITION, isAttackingPosition);
                    isAttackingPosition = true;
                }
            }
        }

        if (Constants.isGameOver)
        {
            // Zeroing x while keeping y freezes the walk but lets the body still fall onto the
            // ground.
            GetComponent<Rigidbody2D>().velocity = new Vector2(0, GetComponent<Rigidbody2D>().velocity.y);
            enemyAnimator.SetBool(Constants.ENEMY_ANIM_ATTACKING_POSITION, false);
            enemyAnimator.SetInteger(Constants.ENEMY_ANIM_VELOCITY, 0);
            enemyAnimator.SetBool(Constants.ENEMY_ANIM_GAME_OVER, Constants.isGameOver);
        }

        // isEnemyDied is never cleared; the body sinks 1.25 units once and DestroyEnemy is
        // scheduled once, 0.5 s later.
        if (isEnemyDied && !IsInvoking("DestroyEnemy"))
        {
            enemyAnimator.SetBool(Constants.ENEMY_ANIM_DIED, true);
            enemyAnimator.SetInteger(Constants.ENEMY_ANIM_VELOCITY, 0);
            transform.position = new Vector3(
                    transform.position.x,
                    transform.position.y - 1.25f,
                    transform.position.z
                    );
            Invoke("DestroyEnemy", 0.5f);
        }
    }

    void DestroyEnemy()
    {
        // Deactivating first hides the object and stops its callbacks at once, because Destroy
        // takes effect only at the end of the frame.
        gameObject.SetActive(false);
        Destroy(gameObject);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Ground contact is latched: nothing here clears it, so leaving the ground does not stop
        // movement.
        if (other.gameObject.tag.Equals(Constants.GROUND_TAG))
        {
            isGroundTouched = true;
        }

        if (other.gameObject.tag.Equals(Constants.PROJECTILE_TAG))
        {
            // The projectile is removed on contact so one shot counts as one hit.
            other.gameObject.SetActive(false);
            Destroy(other.gameObject);
            ChangeEnemyHealth();
        }

        // A power shot kills at once, whatever the hit count; a dead enemy scores no more.
        if (other.tag.Equals(Constants.ARRA_POWER_TAG) && !isEnemyDied)
        {
            enemyObject.GetComponent<SpriteRenderer>().color = this.shotColor;
            Invoke("SetSpriteToNoramlColor", 0.2f);
            NotificationCenter.DefaultCenter().PostNotification(this, Constants.UPADATE_SCORE);
            isEnemyDied = true;
        }
    }

    /// <summary>
    /// Maps Constants.level to a walking speed: levels 1 to 7 give 5 to 7.8, and any other level,
    /// including 0 or 8, gives 9. For example, level 3 returns 6.
    /// </summary>
    float GetEnemyVelocity()
    {
        if(Constants.level == 0)
        {
            Constants.level = 0;
        }

        switch (Constants.level)
        {
            case 1:
                enemyVelocity = 5f;
                break;
            case 2:
                enemyVelocity = 5.5f;
                break;
            case 3:
                enemyVelocity = 6f;
                break;
            case 4:
                enemyVelocity = 6.5f;
                break;
            case 5:
                enemyVelocity = 7f;
                break;
            case 6:
                enemyVelocity = 7.4f;
                break;
            case 7:
                enemyVelocity = 7.8f;
                break;
            default:
                enemyVelocity = 9;
                break;
        }
        return enemyVelocity;
    }

    void ChangeEnemyHealth()
    {
        // enemyHealth counts hits taken from 0, so the second hit kills; later hits, or hits after
        // a power shot kill, do not post the score again.
        this.enemyHealth += 1;
        enemyObject.GetComponent<SpriteRenderer>().color = this.shotColor;
        // The hurt sound plays only when sound is on, while the tint flash happens either way.
        if (Constants.isSoundOn)
        {
            enemyAudioSource.clip = hurtClip;
            enemyAudioSource.Play();
            enemyAudioSource.loop = false;
        }
        Invoke("SetSpriteToNoramlColor", 0.2f);

        if (this.enemyHealth == 2 && !isEnemyDied)
        {
            NotificationCenter.DefaultCenter().PostNotification(this, Constants.UPADATE_SCORE);
            isEnemyDied = true;
        }
    }

    /// <summary>
    /// Run by Invoke 0.2 s after each hit; hits close together each schedule their own reset.
    /// </summary>
    void SetSpriteToNoramlColor()
    {
        enemyObject.GetComponent<SpriteRenderer>().color = normalColor;
    }

    void OnCollisionEnter2D(Collision2D coll)
    {

    }

    void SetDirectionToLeft(Notification notification)
    {
        isLeftDirection = true;
    }

    void SetDirectionToRight(Notification notification)
    {
        isLeftDirection = false;
    }

    void SetAttackingPosition(Notification notification)
    {
        isAttackingPosition = true;
    }
}
