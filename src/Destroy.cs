using UnityEngine;

/// <summary>
/// Has no fields or logic; Start and Update are empty.
/// </summary>
public class Destroy : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
