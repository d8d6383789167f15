using UnityEngine;

/// <summary>
/// An enemy; SpawnPlayer colours its blood for each level type.
/// </summary>
public class Enemy_v2 : MonoBehaviour {

    public GameObject blood;
}
