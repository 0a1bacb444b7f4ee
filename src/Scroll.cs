using UnityEngine;

public class Scroll : MonoBehaviour {
	public float offset;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The modulo keeps the offset in [0, 1). For example, offset 0.1 at 12 s gives 1.2 % 1 =
		// 0.2.
		GetComponent<Renderer> ().material.mainTextureOffset = new Vector2 (Time.time * offset % 1, 0);
	}
}
