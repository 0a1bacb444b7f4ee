using UnityEngine;

public class ArraPowerGenerator : MonoBehaviour {

	public GameObject arraPower;

	// Use this for initialization
	void Start () {
		// The handler below has the same name as this notification string, so keep the two
		// identical.
		NotificationCenter.DefaultCenter ().AddObserver (this, AssemblyCSharp.Constants.GENERATE_ARRA_POWER);
	}

    // Update is called once per frame
    void Update()
    {
	}
	void GenerateArraPower(Notification notification) {
		Instantiate (arraPower, transform.position, Quaternion.identity);
	}
}
