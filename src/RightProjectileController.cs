using UnityEngine;

public class RightProjectileController : MonoBehaviour {
	public float projectileSpeed = 100;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void FixedUpdate(){
		// The horizontal speed is reapplied on every physics step so it stays constant. Vertical
		// velocity is left to physics.
		GetComponent<Rigidbody2D> ().velocity = new Vector2 (projectileSpeed, GetComponent<Rigidbody2D> ().velocity.y);
	}

	void OnTriggerEnter2D(Collider2D other){
		if (other.tag.Equals (AssemblyCSharp.Constants.ENEMY_TAG)) {
		}
	}
}
