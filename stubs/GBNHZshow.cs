// Stand-in for the ad display GBNHZshow: logs that an ad would be shown; no ads.
using UnityEngine;

public class GBNHZshow : MonoBehaviour
{
    public int shown;

    public void ShowNow()
    {
        shown++;
        Debug.Log("Ad shown");
    }
}
