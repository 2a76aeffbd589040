/*
 * Moves and aims a camera through a scripted sequence. SwitchCamera takes a name such as "First"
 * or "Thirteenth" and stores the matching waypoint, and Update eases the camera toward it until it
 * is within 2 units. Meanwhile LateUpdate turns the camera toward target, so position and aim
 * blend independently. "Fourteenth" ends the sequence: it disables the player's animator,
 * controller and movement, switches off three lights, starts Count, and sets lastSwitch so Update
 * pulls the camera toward camPosPL instead.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("Camera-Control/Smooth Look At CS")]

public class SmoothLookAt : MonoBehaviour  {
	public float damping = 6.0f;
	public bool smooth = true;
	public Transform target;
	public float minDistance = 10.0f;
	public string property = string.Empty;

	private Color color;
	Transform _myTransform;
	/// <summary>
	/// Transform cached once in Awake for LateUpdate.
	/// </summary>
	void Awake()
	{
		_myTransform = transform;
	}
	private float alpha = 1;
	bool canSwitch;
	Vector3 camToSwitchPos;
	public float switchTime;
	public Transform camPos1;
	public Transform camPos2;
	public Transform camPos3;
	public Transform camPos4;
	public Transform camPos5;
	public Transform camPos6;
	public Transform camPos7;
	public Transform camPos8;
	public Transform lerpPos9;
	public Transform camPos10;
	public Transform camPos11;
	public Transform camPos12;
	public Transform camPos13;
	public Transform camPosPL;
	
	public Transform[] objectsToDestroyLevel1;
	
	public Transform player;
	public Transform handUp;
	
	bool lastSwitch;
	public Transform light1;
	public Transform light2;
	public Transform light3;
	
	public Transform lightToActivate;
	
	CharacterController charCont;
	PlayerControllerIS playerCont;
	
	public PlayerAvaliablity playerAvaliability;
	
	public Transform camm;
	
	public Animator modelAnimator;
	
	public AudioClip beep;
	public AudioClip speech1;
	public AudioClip speech2;
	public AudioClip lightup;
	
	
	void Start () {
		// The player's components are cached so "Fourteenth" can disable them.
		charCont = player.GetComponent<CharacterController>();
		playerCont = player.GetComponent<PlayerControllerIS>();
	}
	
	void Update () {
		if(canSwitch){
			// Lerping at switchTime*deltaTime covers a fixed fraction of the remaining distance
			// per frame, so the 2-unit cutoff is what ends the move; once lastSwitch is set, this
			// branch only clears canSwitch.
			if(Vector3.Distance(camToSwitchPos,transform.position)>2 && !lastSwitch){
				transform.position = Vector3.Lerp (transform.position, camToSwitchPos, Time.deltaTime * switchTime);
				Debug.Log("aq");
			}else{
				canSwitch = false;
			}
		}
		if(lastSwitch){
			// Final approach at five times the switch rate, every frame and with no cutoff.
			transform.position = Vector3.Lerp (transform.position, camPosPL.position, Time.deltaTime * switchTime*5);
		}
	}
	
	public void SwitchCamera(string camToSwitch){
		if(camToSwitch == "Second"){
			camToSwitchPos = camPos2.position;
			canSwitch = true;
		}
		if(camToSwitch == "First"){
			camToSwitchPos = camPos1.position;
			canSwitch = true;
		}
		if(camToSwitch == "Third"){
			camToSwitchPos = camPos3.position;
			canSwitch = true;
		}
		if(camToSwitch == "Fourth"){
			camToSwitchPos = camPos4.position;
			canSwitch = true;
		}
		if(camToSwitch == "Fifth"){
			camToSwitchPos = camPos5.position;
			canSwitch = true;
		}
		if(camToSwitch == "Sixth"){
			camToSwitchPos = camPos6.position;
			canSwitch = true;
		}
		if(camToSwitch == "Seventh"){
			camToSwitchPos = camPos7.position;
			canSwitch = true;
		}
		if(camToSwitch == "Eighth"){
			camm.gameObject.SetActive(true);
			camToSwitchPos = camPos8.position;
			canSwitch = true;
			for(int i = 0 ; i < objectsToDestroyLevel1.Length; i++){
				return;
			}
		}
		if(camToSwitch == "Ninth"){
			// "Ninth" moves the player to lerpPos9 and leaves the camera where it is.
			player.position = lerpPos9.position;
		}
		if(camToSwitch == "Tenth"){
			camToSwitchPos = camPos10.position;
			canSwitch = true;
		}
		if(camToSwitch == "Eleventh"){
			camToSwitchPos = camPos11.position;
			canSwitch = true;
		}
		if(camToSwitch == "Twelveth"){
			camToSwitchPos = camPos12.position;
			canSwitch = true;
		}
		if(camToSwitch == "Thirteenth")
		{
			camToSwitchPos = camPos13.position;
			canSwitch = true;
		}	
		if(camToSwitch == "Fourteenth"){
			modelAnimator.enabled = false;
			// Stops LateUpdate from re-aiming, so the camera keeps its current rotation during the
			// final approach.
			canSmoothLook = false;
			playerAvaliability.playerIsAvaliable = false;
			playerCont.enabled = false;
			charCont.enabled = false;
			
			light1.gameObject.SetActive(false);
			light2.gameObject.SetActive(false);
			light3.gameObject.SetActive(false);
			
			StartCoroutine(Count());
			lastSwitch = true;
		}	
	}
	
	IEnumerator Count(){
		
		audio.Play ();
		
		handUp.gameObject.SetActive(true);
		// Waits for the first clip to finish, then switches to speech1.
		yield return new WaitForSeconds(audio.clip.length);
		audio.clip = speech1;
		audio.Play();
		
		lightToActivate.gameObject.SetActive(true);
		Instantiate(thePrefab, transform.position, transform.rotation);
		
		yield return new WaitForSeconds(2);
		
		// Two seconds after speech1 starts, stores the current scene index under "lastLoadedScene"
		// and loads scene 0.
		PlayerPrefs.SetInt("lastLoadedScene", Application.loadedLevel);
		Application.LoadLevel(0);
	}
	
	
	public GameObject thePrefab;
	private bool canSmoothLook = true;
	void LateUpdate () {
		
		// LateUpdate runs after Update, so the aim uses the position Update has just set.
		if (target && canSmoothLook)
		{
			if (smooth)
			{
				// Look at and dampen the rotation
				Quaternion rotation = Quaternion.LookRotation(target.position - _myTransform.position);
				// With damping 6 at 60 fps, about a tenth of the remaining angle is closed each
				// frame.
				_myTransform.rotation = Quaternion.Slerp( _myTransform.rotation, rotation, Time.deltaTime * damping);
			}
			else
			{
				// Just lookat
				_myTransform.rotation = Quaternion.FromToRotation(Vector3.forward, (target.position - _myTransform.position).normalized);
				
				float distance = Vector3.Distance(target.position, _myTransform.position);
				
				if( distance < minDistance ) {
					alpha = Mathf.Lerp(alpha,0,Time.deltaTime * 2);
				} else {
					alpha = Mathf.Lerp(alpha,1,Time.deltaTime * 2);
				}
			}
			
		}
	}
	
}
