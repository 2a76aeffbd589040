/*
 * Loads scene 0 when the 2D collision comes from an object that has a Helicopter component.
 */
using UnityEngine;

public class ChopperDetect : MonoBehaviour {
 void OnCollisionEnter2D(Collision2D col)
 {
	 Helicopter helicopter = col.gameObject.GetComponent<Helicopter>();
	 if(helicopter != null)
	 Application.LoadLevel(0);
 }
}
