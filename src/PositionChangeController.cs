/*
 * Turns enemy arrivals into direction notifications. When an enemy-tagged collider enters this
 * trigger, an object named LeftCollider posts SET_ENEMY_RIGHT_DIRECTION, and any other name posts
 * SET_ENEMY_LEFT_DIRECTION.
 */
using UnityEngine;

public class PositionChangeController : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.tag.Equals (AssemblyCSharp.Constants.ENEMY_TAG)) {
			if (this.name.Equals ("LeftCollider")) {
				NotificationCenter.DefaultCenter ().PostNotification (this, AssemblyCSharp.Constants.SET_ENEMY_RIGHT_DIRECTION);
			} else {
				NotificationCenter.DefaultCenter ().PostNotification (this, AssemblyCSharp.Constants.SET_ENEMY_LEFT_DIRECTION);
			}
		}
	}
}
