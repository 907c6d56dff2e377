using UnityEngine;

/// <summary>
/// Race timer on "CanvasGame". Disabled until AwakeInst enables it when the countdown ends; then
/// keeps the race time in timer as minutes and seconds, e.g. 83 s as "1:23".
/// </summary>
public class Timer : MonoBehaviour
{
    public float seconds;
    public string timer = "0:00";

    void Update()
    {
        // deltaTime is 0 while time is frozen, so the timer stops with it.
        seconds += Time.deltaTime;
        timer = ((int)seconds / 60) + ":" + ((int)seconds % 60).ToString("00");
    }
}
