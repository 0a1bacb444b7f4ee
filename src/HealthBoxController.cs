using UnityEngine;

public class HealthBoxController : MonoBehaviour {

	void OnTriggerEnter2D(Collider2D other) {
		if (other.tag.Equals (AssemblyCSharp.Constants.PROJECTILE_TAG)) {
			NotificationCenter.DefaultCenter ().PostNotification (this, AssemblyCSharp.Constants.INCREASE_PLAYER_HEALTH);
			// Lets a new box come, as ArraPowerDestroyer does once the blade is gone.
			AssemblyCSharp.Constants.isHealthPowerGenerated = false;
			AssemblyCSharp.Constants.canGeneratePowerBox = true;
			gameObject.SetActive (false);
			Destroy (gameObject);
		}
	}
}
