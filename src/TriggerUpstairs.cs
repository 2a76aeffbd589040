/*
 * Activates every object in enemiesToActivate when a Player-tagged collider enters.
 */
using UnityEngine;

public class TriggerUpstairs : MonoBehaviour {
	public GameObject[]enemiesToActivate;
	void OnTriggerEnter(Collider c){
		if(c.tag == "Player"){
			for(int i = 0 ; i < enemiesToActivate.Length; i++){
				enemiesToActivate[i].SetActive(true);
			}
		}
	}
	
	void Update(){
		
	}
}
