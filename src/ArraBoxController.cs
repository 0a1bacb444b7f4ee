/*
 * Reacts to a collider tagged "Projectile" entering the box's trigger by posting the blast-sound
 * and arra-power notifications, spawning the blast animation at the box's position and clearing
 * the shared canGeneratePowerBox flag before removing itself.
 */
using UnityEngine;

public class ArraBoxController : MonoBehaviour {

	public GameObject blastAnim;

	private int boxHealth = 0;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter2D(Collider2D other) {
		// This counts every trigger entry of any tag, before the tag check.
		boxHealth++;

		if (other.tag.Equals (AssemblyCSharp.Constants.PROJECTILE_TAG)) {
				NotificationCenter.DefaultCenter ().PostNotification (this, AssemblyCSharp.Constants.PLAY_BLAST_SOUND);

				Instantiate (blastAnim, transform.position, Quaternion.identity);
				NotificationCenter.DefaultCenter().PostNotification (this, AssemblyCSharp.Constants.GENERATE_ARRA_POWER);
				AssemblyCSharp.Constants.canGeneratePowerBox = false;
				// Deactivating first stops further trigger callbacks this frame, because Destroy
				// only takes effect at the end of the frame.
				gameObject.SetActive (false);
				Destroy (gameObject);
		}
	}

	void DestroyArraBox () {
	}
}
