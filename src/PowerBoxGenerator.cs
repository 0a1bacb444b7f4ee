/*
 * Spawns power-up boxes at this object's position on a self-rescheduling timer. The first call
 * comes 10 to 15 whole seconds after start, because the integer Random.Range excludes its upper
 * bound, and each later delay is drawn from the per-level values set by SetMaxMinTime. A spawn
 * picks a random prefab and is skipped while Constants.canGeneratePowerBox is false or that box
 * type is already flagged. Each spawn clears canGeneratePowerBox and sets its type flag.
 */
using UnityEngine;
using AssemblyCSharp;

public class PowerBoxGenerator : MonoBehaviour {
	public GameObject[] powerBoxArray;
	private float maxTime;
	private float minTime;

	// Use this for initialization
	void Start () {
		float time = Random.Range (10,16);
		Invoke ("GeneratePowerBox", time);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void GeneratePowerBox(){
		// The next spawn is scheduled until the game is over. While paused the chain goes on but
		// spawns nothing, so boxes come again after a resume.
		if (!Constants.isGameOver) {
			SetMaxMinTime ();
			float time = Random.Range (minTime, maxTime);
			Invoke ("GeneratePowerBox", time);
			if (Constants.isGamePaused) {
				return;
			}
			if (Constants.canGeneratePowerBox) {
				int index = Random.Range (0, powerBoxArray.Length);
				// Only the prefab named ArraBoxObject uses the Arra flag; every other entry counts
				// as a health box.
				if (powerBoxArray [index].name.Equals ("ArraBoxObject")) {
					if (!Constants.isArraPowerGenerated) {
						Vector3 position = new Vector3 (transform.position.x, transform.position.y, 0);
						Instantiate (powerBoxArray [index], position, Quaternion.identity);
						Constants.canGeneratePowerBox = false;
						Constants.isArraPowerGenerated = true;
					}
				} else {
					if (!Constants.isHealthPowerGenerated) {
						Vector3 position = new Vector3 (transform.position.x, transform.position.y, 0);
						Instantiate (powerBoxArray [index], position, Quaternion.identity);
						Constants.canGeneratePowerBox = false;
						Constants.isHealthPowerGenerated = true;
					}
				}
			} else {
				Debug.Log ("Can generate power box " + Constants.canGeneratePowerBox);
			}
		}
	}

	private void SetMaxMinTime(){
		// Level 0 is treated as level 1 and written back to Constants.level, and levels above 7
		// use the default values.
		if (Constants.level == 0) {
			Constants.level = 1;
		}
		switch (Constants.level) {
		case 1:
				maxTime = 15;
				minTime = 25;
			break;
		case 2:
				maxTime = 15;
				minTime = 25;
			break;
		case 3:
				maxTime = 15;
				minTime = 25;
			break;
		case 4:
				maxTime = 15;
				minTime = 25;
			break;
		case 5:
				maxTime = 14;
				minTime = 25;
			break;
		case 6:
				maxTime = 13;
				minTime = 25;
			break;
		case 7:
				maxTime = 12.7f;
				minTime = 24.5f;
			break;
		default:
				maxTime = 12.5f;
				minTime = 23.5f;
			break;
		}
	}
}
