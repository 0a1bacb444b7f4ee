using UnityEngine;

public class AttackPositionController : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		
	}

	/// <summary>
	/// Posts once per enemy entry. Only this zone is sent, not which enemy arrived.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag.Equals (AssemblyCSharp.Constants.ENEMY_TAG)) {
			NotificationCenter.DefaultCenter().PostNotification (this, AssemblyCSharp.Constants.IS_ENEMY_ATTACK_POSITION_ARRIVED);
			Debug.Log ("Enemy name " + other.gameObject.name);
		}
	}
}
