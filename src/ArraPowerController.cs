/*
 * Moves a spawned arra power: if sound is enabled at start, it loops the cutter clip on the
 * object's AudioSource.
 */
using UnityEngine;

public class ArraPowerController : MonoBehaviour {

	public float arraPowerVelocity = 30f;

	public AudioClip cutterSound;

	private AudioSource cutterAudioSource;

	// Use this for initialization
	void Start () {
		if (AssemblyCSharp.Constants.isSoundOn) {
			cutterAudioSource = gameObject.GetComponent<AudioSource> ();
			cutterAudioSource.clip = cutterSound;
			cutterAudioSource.Play ();
			cutterAudioSource.loop = true;
		}
	}

    // Update is called once per frame
    void Update()
    {
	}

	void FixedUpdate() {
		// Horizontal speed is reset every physics step while vertical velocity is kept, and the
		// object spins 10 degrees clockwise.
		gameObject.GetComponent<Rigidbody2D>().velocity = new Vector2(arraPowerVelocity, gameObject.GetComponent<Rigidbody2D>().velocity.y);
		transform.Rotate (0, 0, -10f);
	}
}
