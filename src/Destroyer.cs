using UnityEngine;

public class Destroyer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
	}

	/// <summary>
	/// Only projectiles are removed; any other object passes through untouched.
	/// </summary>
	void OnTriggerEnter2D(Collider2D other) {
		if (other.gameObject.tag.Equals (AssemblyCSharp.Constants.PROJECTILE_TAG)) {
			other.gameObject.SetActive (false);
			Destroy(other.gameObject);		
		} 
	}
}
