// Stand-in for the turret effects package's F3DTurret: only whether it fires; no shots or effects.
using UnityEngine;

public class F3DTurret : MonoBehaviour
{
    static F3DTurret _instance;
    public bool isFiring;

    public static F3DTurret Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = FindObjectOfType<F3DTurret>();
            }
            return _instance;
        }
    }
}
