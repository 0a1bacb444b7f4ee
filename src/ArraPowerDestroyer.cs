using UnityEngine;

public class ArraPowerDestroyer : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}

	// Update is called once per frame
	void Update () {
	}

	void OnTriggerEnter2D(Collider2D other) {
		// Only the blade power-up is removed here.
		if (other.tag.Equals (AssemblyCSharp.Constants.ARRA_POWER_TAG)) {
			other.gameObject.SetActive (false);
			Destroy (other.gameObject);
			// Clears both flags so a new crate can appear.
			AssemblyCSharp.Constants.isArraPowerGenerated = false;
			AssemblyCSharp.Constants.canGeneratePowerBox = true;
		}
	}
}
