using UnityEngine;

public class CoverScript : MonoBehaviour {
	/// <summary>
	/// EnemyAI sets this to true when claiming the cover and never sets it back.
	/// </summary>
	public bool occupied;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
