using UnityEngine;

/// <summary>
/// reachedTrigger's field type; it holds nothing of its own.
/// </summary>
public class BuildingControl : MonoBehaviour {
}
