/*
 * Holds per-level settings from the Inspector: each Levels entry, indexed by level number, gives
 * the opponent prefab index and lap count.
 */
using UnityEngine;

[System.Serializable]
public class Levels
{
	public int opponent;
	public int laps;
}

public class LevelManager : MonoBehaviour {

	public Levels[] levels;

}
