using UnityEngine;

public class DestroyRagdoll : MonoBehaviour
{
   public RCCCarControllerV2[] Targets;
    public Transform player;
    // Use this for initialization
   
   
    void Start()
    {
        player = AwakeInst.Instance.Cars[Global.TrainSelect].transform;
    }

    // Update is called once per frame
    void Update()
    {
        // Despawns beyond 80 units from the selected vehicle.
        if ((player.position - transform.position).magnitude > 80)
        {
            // Frees a slot in the spawner's active collision count so another object can spawn.
            pSpawns.Instance.ColFromOthers--;
            Destroy(gameObject);
        }
       
        
    }
  

}
