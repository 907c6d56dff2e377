using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Level button of the main menu: shows the level's stars, or its lock while the level is locked.
/// </summary>
public class tgLevelBtn : MonoBehaviour
{
    public GameObject[] stars;
    public GameObject imgLock;

    /// <summary>
    /// Shows n of the three stars; n below 0 is locked and the button can't be pressed.
    /// </summary>
    public void SetStars(int n)
    {
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < n);
        }
        imgLock.SetActive(n < 0);
        GetComponent<Button>().interactable = n >= 0;
    }
}
