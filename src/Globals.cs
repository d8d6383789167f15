using UnityEngine;

/// <summary>
/// Holds the level type that EnemySpawn stores and BossSpawn and materialassignment read.
/// </summary>
public class Globals : MonoBehaviour {

    public int levelloading;
}
