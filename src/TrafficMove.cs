/*
 * On Start, sends this object's NavMeshAgent once to where the car chosen by Global.TrainSelect
 * stood then.
 */
using UnityEngine;

public class TrafficMove : MonoBehaviour
{
    public Transform goal;

    // Use this for initialization
    void Start ()
	{

        goal = AwakeInst.Instance.Cars[Global.TrainSelect].transform;
		NavMeshAgent agent = GetComponent<NavMeshAgent> ();
		agent.destination = goal.position;

	}
}
