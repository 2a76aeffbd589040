using UnityEngine;
using System.Collections;

/// <summary>
/// Security camera that reloads the current scene once the player is seen. includeRaycast and
/// different pick how seeing is tested.
/// </summary>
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
		float distance = Vector3.Distance(player.position, transform.position);
		if(distance < detectionDistance)
			canBeDetected = true;
		else
			canBeDetected = false;
		
		Vector3 toEnemy = player.position - transform.position;
		Vector3 frw = transform.forward;
		float angle = Vector3.Angle(toEnemy, frw);
		
		//for offset
		
		Vector3 tempOffset = new Vector3(transform.position.x + offset, transform.position.y, transform.position.z);
		Vector3 tempOffset2 = new Vector3(transform.position.x - offset, transform.position.y, transform.position.z);
		Vector3 tempOffset3 = new Vector3(transform.position.x , transform.position.y + offset, transform.position.z);
		Vector3 tempOffset4 = new Vector3(transform.position.x , transform.position.y - offset, transform.position.z);
		
		RaycastHit castRay;
		
		// Four parallel rays run along forward from points shifted by offset, up to 1000 units.
		// Each cast overwrites rayDetected, so the last ray decides the result.
		if(Physics.Raycast(tempOffset, transform.forward, out castRay, 1000)){
			if(castRay.transform.tag == "Player")
				rayDetected = true;
			else
				rayDetected = false;
				
		}
		else
			rayDetected = false;
		
		if(Physics.Raycast(tempOffset2, transform.forward, out castRay, 1000)){
			if(castRay.transform.tag == "Player")
				rayDetected = true;
			else
				rayDetected = false;
				
		}
		else
			rayDetected = false;
		
		if(Physics.Raycast(tempOffset3, transform.forward, out castRay, 1000)){
			if(castRay.transform.tag == "Player")
				rayDetected = true;
			else
				rayDetected = false;
				
		}
		else
			rayDetected = false;
		
		if(Physics.Raycast(tempOffset4, transform.forward, out castRay, 1000)){
			if(castRay.transform.tag == "Player")
				rayDetected = true;
			else
				rayDetected = false;
				
		}
		else
			rayDetected = false;
		
		print(rayDetected);
		
		Debug.DrawRay(tempOffset, transform.forward, Color.yellow);
		Debug.DrawRay(tempOffset2, transform.forward, Color.yellow);
		Debug.DrawRay(tempOffset3, transform.forward, Color.yellow);
		Debug.DrawRay(tempOffset4, transform.forward, Color.yellow);
		
		// When different is false, a ray toward raycastDetectable sets the result. If that ray
		// hits nothing, the value from the offset rays stays.
		if(!different){
		//ray
		Vector3 dry = raycastDetectable.position - transform.position;
		Ray ray = new Ray(transform.position, dry);
		if(Physics.Raycast(transform.position, dry, out castRay)){
			if(castRay.transform.tag == "Player")
				rayDetected = true;
			else
				rayDetected = false;
			
				
		}
		
		print(rayDetected);
		
		Debug.DrawRay(transform.position, dry, Color.red);
		}
		
		
		// includeRaycast needs angle, range, ray hit and availability. Otherwise, when different
		// is false, only angle and range count. Otherwise only ray hit and availability count.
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
	
	/// <summary>
	/// Runs every frame the condition holds, so the glow lerps build up and a new reload coroutine
	/// starts each frame.
	/// </summary>
	void Detected(){
		yakalandin.SetActive(true);
		glow.enabled = true;
		glow.glowIntensity = Mathf.Lerp(glow.glowIntensity, 5, Time.deltaTime*1.5f);
		glow.glowTint = Color.Lerp(glow.glowTint, colorTO, Time.deltaTime*0.2f);
		StartCoroutine(WaitAndReload());
	}
	
	/// <summary>
	/// Reloads the current scene after 3 seconds.
	/// </summary>
	IEnumerator WaitAndReload(){
		yield return new WaitForSeconds(3);
		Application.LoadLevel(Application.loadedLevel);
	}
}
