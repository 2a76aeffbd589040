/*
 * Ends the level if the player stays in this trigger for waitTime seconds. The parent light then
 * stops animating and tracks the player, the camera widens, bloom ramps up, and the scene reloads
 * 2 seconds later.
 */
using UnityEngine;
using System.Collections;

public class SpotlightTrigger : MonoBehaviour {
	public Transform player;
	private Animator parentAnimator ;
	public float waitTime;
	private bool triggeredPlayer;
	void Start(){
		parentAnimator = transform.parent.GetComponent<Animator >();
		
	}
	private bool canLookAt;
	public Transform light2;
	public Camera cm;
	public FastBloom fb;
	void Update(){
		if(canLookAt){
			transform.parent.LookAt(player);
			cm.fieldOfView+=10 * Time.deltaTime;
			fb.enabled = true;
			fb.intensity += 5 * Time.deltaTime;
		}
			
	}
	
	void OnTriggerEnter(Collider c){
		if(c.tag == "Player"){
			StartCoroutine(Wait());
			triggeredPlayer = true;
		}
	}
	
	void OnTriggerExit(Collider c){
		if(c.tag == "Player"){
			triggeredPlayer = false;
		}
	}
	
	IEnumerator Wait(){
		yield return new WaitForSeconds(waitTime);
		// Only the flag at the end of the wait counts, so leaving and re-entering within waitTime
		// still loses.
		if(triggeredPlayer){
			Lose();	
		}
	}
	
	void Lose(){
		parentAnimator.enabled =false;
		canLookAt = true;
		light2.active = true;
		StartCoroutine(WaitAndReload());
	}
	
	IEnumerator WaitAndReload(){
		yield return new WaitForSeconds(2);
		Application.LoadLevel(Application.loadedLevel);
	}
}
