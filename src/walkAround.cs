/*
 * Makes its object turn toward the car tagged Player each frame and move forward at one unit per
 * second.
 */
using UnityEngine;

public class walkAround : MonoBehaviour {
    public RCCCarControllerV2[] Targets;

    public Transform player;

	// Use this for initialization
	void Start () {
        for (int i = 0; i < FindObjectsOfType<RCCCarControllerV2>().Length; i++)
        {
            Targets = FindObjectsOfType<RCCCarControllerV2>();
            // If several cars have the tag the last found wins; with none, player stays unset.
            if(Targets[i].tag == "Player")
            {
                player = Targets[i].transform;
            }
        }
	}
	
	// Update is called once per frame
	void Update ()
    {
        transform.LookAt(player);
        transform.position += transform.forward * Time.deltaTime;
 
    }
}
