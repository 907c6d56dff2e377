/*
 * Tracks an AI car's progress around the track. Start caches the names and transforms of the
 * children of the "Checkpoints" object, in child order. OnTriggerEnter advances currentCheckpoint
 * when the car enters the expected checkpoint and counts a lap at the finish, and touching water
 * puts the car back. CheckpointReached reads laps and currentCheckpoint from this component to
 * rank the player.
 */
using System;
using UnityEngine;
using Random = UnityEngine.Random;

public class AICheckpointReached : MonoBehaviour
{
    private Rigidbody RG;

    void Start()
    {
        RG = GetComponent<Rigidbody>();
        currentCheckpoint = 0;
        laps = 0;

        names =
            new string[GameObject.Find("Checkpoints").transform.childCount];
        Targets =
            new Transform[GameObject.Find("Checkpoints").transform.childCount];

        for (int i = 0;
            i < GameObject.Find("Checkpoints").transform.childCount;
            i++)
        {
            names[i] =
                GameObject.Find("Checkpoints").transform.GetChild(i)
                    .gameObject
                    .name;
            Targets[i] = GameObject.Find("Checkpoints").transform.GetChild(i);
        }
    }

    void OnCollisionEnter(Collision colliderAI)
    {
        if (colliderAI.gameObject.tag == "Water")
        {
            // Falling in water puts the car back on the last checkpoint it passed, the finish (last
            // child) before a lap's first, and clears its velocity so it does not keep its old momentum.
            transform.position = Targets[(currentCheckpoint + Targets.Length - 1) % Targets.Length].position;
            transform.rotation = Targets[(currentCheckpoint + Targets.Length - 1) % Targets.Length].rotation;

            RG.velocity = Vector3.zero;
        }
    }

    private string[] names;
    
    public int currentCheckpoint;
    public int laps;

    
    public Transform[] Targets; 

    public int CurrentLaps()
    {
        return laps;
    }

    void Update()
    {
    }

    void OnTriggerEnter(Collider col)
    {
        // With five checkpoint children, entering "finish" while currentCheckpoint is 4 resets it
        // to 0 and adds a lap; the match below then runs against names[0].
        if (col.transform.parent.gameObject.name == "finish" &&
            currentCheckpoint == names.Length - 1)
        {
            currentCheckpoint = 0;
            laps++;
        }

        // The collider's parent name must equal the next expected checkpoint, so checkpoints
        // entered out of order are ignored.
        if (names[currentCheckpoint] == col.transform.parent.gameObject.name)
        {
            currentCheckpoint++;
        }
    }
}
