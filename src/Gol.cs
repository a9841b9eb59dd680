/*
 * Reports a goal to the main camera's CameraFollow when a Pickup-tagged object enters this
 * trigger, choosing the side by the Brasil flag.
 */
using UnityEngine;

public class Gol : MonoBehaviour {

    private CameraFollow cf;

    public bool Brasil;

	// Use this for initialization
	void Start () {

        cf = Camera.main.GetComponent<CameraFollow>();
	}

    void OnTriggerEnter(Collider other) {
        if (other.tag == "Pickup")
        {
            if (!Brasil)
            {
                cf.GolDaAlemanha();
            }
            else
            {
                cf.GolDoBrasil();
            }
        }
    }


}
