// Stand-in for the car controller package's RCCCarControllerV2, on every car: holds the state the
// game's scripts set and read; no driving or physics.
using UnityEngine;

public class RCCCarControllerV2 : MonoBehaviour
{
    static RCCCarControllerV2 _instance;
    public bool engineRunning = true;
    public Rigidbody rigid;

    /// <summary>
    /// The steering input the car reads: "wheel", "arrows" or "accelerometer".
    /// </summary>
    public string steering;

    /// <summary>
    /// The player's car, the one tagged "Player".
    /// </summary>
    public static RCCCarControllerV2 Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = System.Array.Find(FindObjectsOfType<RCCCarControllerV2>(), c => c.tag == "Player");
            }
            return _instance;
        }
    }

    void Awake()
    {
        rigid = GetComponent<Rigidbody>();
    }

    public void KnopkaWheel()
    {
        steering = "wheel";
    }

    public void KnopkaStrelki()
    {
        steering = "arrows";
    }

    public void knopkaAccel()
    {
        steering = "accelerometer";
    }
}
