// Stand-in for the analytics service LANRIDORFlurry: logs each event instead of sending it.
using UnityEngine;

public class LANRIDORFlurry : MonoBehaviour
{
    static LANRIDORFlurry _instance;
    public string lastEvent;

    public static LANRIDORFlurry Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<LANRIDORFlurry>();
            }
            return _instance;
        }
    }

    public void pSetEventStr(string eventName)
    {
        lastEvent = eventName;
        Debug.Log("Analytics event: " + eventName);
    }
}
