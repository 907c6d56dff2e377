/*
 * Scene-wide spawn cap and counter, found lazily by type, that each pSpawn reads and raises, plus
 * the enemy prefabs they clone.
 */
using UnityEngine;

public class pSpawns : MonoBehaviour
{
    private static pSpawns _instance;
    public static pSpawns Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<pSpawns>();
            }

            return _instance;
        }
    }

    public int maxCol = 60;
    public int ColFromOthers;

    public GameObject[] goZombies;
}
