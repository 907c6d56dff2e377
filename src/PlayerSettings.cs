/*
 * An ad banner position enum and a serializable struct holding level progress, score, game mode
 * and location.
 */
using UnityEngine;

public enum iAdGravity { TOP, BOTTOM };

[System.Serializable]
public struct PlayerData {

	public int LevelCurrent;
	public int LevelEnded;
	public int LevelMax;
	public int Score;
    public int GAMEMODE;
    public int Location;
	public int[] LevelsCurrent;
	public int[] LevelsEnded;
	public int[] LevelsMax;
}
