using UnityEngine;

/// <summary>
/// The resting local position of a monster's sprite, set by MonsterBase and read by the floating
/// modules that bob around it.
/// </summary>
public class DefaultPosition : MonoBehaviour {
	public Vector3 defaultPos;
}
