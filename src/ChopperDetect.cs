using UnityEngine;

public class ChopperDetect : MonoBehaviour {
 /// <summary>
 /// Any 2D collision with an object carrying Helicopter loads scene index 0.
 /// </summary>
 void OnCollisionEnter2D(Collision2D col)
 {
	 Helicopter C = col.gameObject.GetComponent<Helicopter>() as Helicopter;
	 if(C != null)
	 Application.LoadLevel(0);
 }
}
