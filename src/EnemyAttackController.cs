using UnityEngine;

public class EnemyAttackController : MonoBehaviour {

	// Use this for initialization
	void Start () {

	}

	// Update is called once per frame
	void Update () {

	}

	/// <summary>
	/// Posts once for each time the player enters; staying inside does not post again.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag.Equals(AssemblyCSharp.Constants.PLAYER_TAG)) {
			NotificationCenter.DefaultCenter().PostNotification (this, AssemblyCSharp.Constants.CHANGE_PLAYER_HEALTH);
		}
	}
}
