/*
 * Spawns enemies from a point near the player's car. While the game is unpaused, a cooldown counts
 * down each frame; at zero, the point clones one of the first four pSpawns prefabs if the shared
 * count is under maxCol, a 40 percent roll passes and the point lies 50 to 100 units from a spot
 * 15 units ahead of the car. Each spawn restarts the cooldown at tdelay and raises this point's
 * Col and the shared count.
 */
using UnityEngine;

public class pSpawn : MonoBehaviour
{
    public bool on;
    public int Col;
    Transform player;
    pSpawns spwns;
    GameObject go;
    float t;
    public float tdelay;
    int ttt;

    float dstMin, dstMax, dst;
    // Use this for initialization
    void Start()
    {
        Col = 0; t = 0;
        dstMin = 50; dstMax = 100;
        player = AwakeInst.Instance.Cars[Global.TrainSelect].transform;
        
        Destroy(GetComponent<MeshRenderer>());
    }

    // Update is called once per frame
    void Update ()
    {
        if (Time.timeScale != 0)
        {
            player = AwakeInst.Instance.Cars[Global.TrainSelect].transform;
            t -= Time.deltaTime;
            if (t <= 0)
                t = 0;
            else
            {
                on = false;
            }
            if (t == 0)
            {
                dst = (Vector3.Distance(transform.position, player.position+player.forward*15));
                if (pSpawns.Instance.maxCol > pSpawns.Instance.ColFromOthers && Random.Range(0, 100) < 40 && dst >dstMin && dst < dstMax)
                {

                    float offset = Random.RandomRange(-1.3f, 1.3f);
                    int rnd = Random.RandomRange(0, 4);
                    // Speed is set on the prefab itself, so the clone inherits it; the int
                    // overload yields 4 to 7.
                    pSpawns.Instance.goZombies[rnd].GetComponent<UnityEngine.NavMeshAgent>().speed = Random.RandomRange(4, 8);
                    go = Instantiate(pSpawns.Instance.goZombies[rnd], transform.position + new Vector3(offset, 0, offset), Quaternion.identity) as GameObject;
                    go.transform.LookAt(player);
                    on = false;
                    t = tdelay;
                    Col++;
                    pSpawns.Instance.ColFromOthers++;
                }
            }
        }
    }
}
