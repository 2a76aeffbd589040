/*
 * Checks each frame whether the player is close enough and inside the view angle, or is hit by
 * rays, using one of three rule sets chosen by includeRaycast and different. On a match it
 * activates an object and ramps up a glow tint, then reloads the current scene after three
 * seconds. The player's PlayerAvaliablity flag can block the ray-based rules.
 */
using UnityEngine;
using System.Collections;

public class CameraDetection : MonoBehaviour {
	
	public Transform player;
	public Transform raycastDetectable;
	
	public float detectionAngleX;
	public float detectionAngleY;
	public float detectionDistance;
	private bool canBeDetected;
	
	public bool includeRaycast;
	
	private bool rayDetected;
	
	public float offset;
	
	public Color colorTO;
	
	public GameObject yakalandin;
	public GlowEffect glow;
	
	public PlayerAvaliablity playerAvaliablity;
	
	public bool different;
	void Start(){
		
		
	
	}
	
	void Update(){
		// Distance is measured between positions only, with no check for walls.
		float distance = Vector3.Distance(player.position, transform.position);
		if(distance < detectionDistance)
			canBeDetected = true;
		else
			canBeDetected = false;
		
		Vector3 toPlayer = player.position - transform.position;
		Vector3 frw = transform.forward;
		// Vector3.Angle returns 0–180 degrees, so detectionAngleX acts as a half-cone around
		// forward.
		float angle = Vector3.Angle(toPlayer, frw);
		
		//for offset
		
		Vector3 rightOrigin = new Vector3(transform.position.x + offset, transform.position.y, transform.position.z);
		// The four ray origins are offset along the world x and y axes, not the camera's local
		// axes, and all cast along forward for up to 1000 units.
		Vector3 leftOrigin = new Vector3(transform.position.x - offset, transform.position.y, transform.position.z);
		Vector3 upperOrigin = new Vector3(transform.position.x , transform.position.y + offset, transform.position.z);
		Vector3 lowerOrigin = new Vector3(transform.position.x , transform.position.y - offset, transform.position.z);
		
		RaycastHit hit;
		
		if(Physics.Raycast(rightOrigin, transform.forward, out hit, 1000)){
			if(hit.transform.tag == "Player")
				rayDetected = true;
			else
				rayDetected = false;
				
		}
		else
			rayDetected = false;
		
		if(Physics.Raycast(leftOrigin, transform.forward, out hit, 1000)){
			if(hit.transform.tag == "Player")
				rayDetected = true;
			else
				rayDetected = false;
				
		}
		else
			rayDetected = false;
		
		if(Physics.Raycast(upperOrigin, transform.forward, out hit, 1000)){
			if(hit.transform.tag == "Player")
				rayDetected = true;
			else
				rayDetected = false;
				
		}
		else
			rayDetected = false;
		
		if(Physics.Raycast(lowerOrigin, transform.forward, out hit, 1000)){
			if(hit.transform.tag == "Player")
				rayDetected = true;
			else
				rayDetected = false;
				
		}
		else
			rayDetected = false;
		
		print(rayDetected);
		
		Debug.DrawRay(rightOrigin, transform.forward, Color.yellow);
		Debug.DrawRay(leftOrigin, transform.forward, Color.yellow);
		Debug.DrawRay(upperOrigin, transform.forward, Color.yellow);
		Debug.DrawRay(lowerOrigin, transform.forward, Color.yellow);
		
		if(!different){
		//ray
		Vector3 toDetectable = raycastDetectable.position - transform.position;
		// The ray toward raycastDetectable only changes rayDetected when it hits something; a miss
		// keeps the value from the four forward rays.
		if(Physics.Raycast(transform.position, toDetectable, out hit)){
			if(hit.transform.tag == "Player")
				rayDetected = true;
			else
				rayDetected = false;
			
				
		}
		
		print(rayDetected);
		
		Debug.DrawRay(transform.position, toDetectable, Color.red);
		}
		
		
		// Three rules: includeRaycast needs angle, distance, ray and availability. Otherwise, when
		// different is false, angle and distance suffice. When different is true, ray and
		// availability suffice.
		if(includeRaycast){
			if(angle < detectionAngleX && canBeDetected && rayDetected && playerAvaliablity.playerIsAvaliable)
			Detected();
		}
		else if(!different){
			if(angle < detectionAngleX && canBeDetected){
			Detected();
			}
		}
		else if(rayDetected && playerAvaliablity.playerIsAvaliable){
			Detected();
			}
	}
	
	void Detected(){
		yakalandin.SetActive(true);
		glow.enabled = true;
		// Called on each frame the rule holds, so the glow eases toward 5: at 60 fps the first
		// step from 0 is 5·0.025 = 0.125.
		glow.glowIntensity = Mathf.Lerp(glow.glowIntensity, 5, Time.deltaTime*1.5f);
		glow.glowTint = Color.Lerp(glow.glowTint, colorTO, Time.deltaTime*0.2f);
		// Each call starts another reload timer; the first to finish reloads the scene.
		StartCoroutine(WaitAndReload());
	}
	
	IEnumerator WaitAndReload(){
		yield return new WaitForSeconds(3);
		Application.LoadLevel(Application.loadedLevel);
	}
}
