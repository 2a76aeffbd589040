/*
 * Loops thunder: Wait waits a random time plus the current clip's length, flashes the light, plays
 * a random clip and fires the camera's thunder trigger.
 */
using UnityEngine;
using System.Collections;

public class ThunderTimer : MonoBehaviour {
	
	public AudioClip[] thunders;
	public float waitMin;
	public float waitMax;
	public GameObject thunderLight;
	ThunderLight thScript;
	
	public GameObject cam;
	private bool goForCor = true;
	private bool rotate;
	private float yAngle;
	
	public Animator camAnimator;
	private int thunderHash = Animator.StringToHash("thunder");
	// Use this for initialization
	void Start () {
		thScript = thunderLight.GetComponent<ThunderLight>();
	}
	
	// Update is called once per frame
	void Update () {
		if(goForCor){
			// Wait clears goForCor at once and sets it again only at its end, so only one Wait
			// runs at a time.
			StartCoroutine(Wait());
		}
		
		cam.transform.rotation = Quaternion.Euler (cam.transform.eulerAngles.x,yAngle , Mathf.Sin(Time.time*2) * 5);
	}
	
	IEnumerator Wait(){
		goForCor = false;
		yield return new WaitForSeconds(Random.Range(waitMin,waitMax) + audio.clip.length);
		thunderLight.SetActive(true);
		thScript.Thunder();
		yield return new WaitForSeconds(2);
		thunderLight.SetActive(false);
		// The int overload of Random.Range excludes its upper bound, so every index of thunders
		// can be picked.
		audio.clip = thunders[Random.Range(0,thunders.Length)];
		audio.Play();
		goForCor = true;
		camAnimator.SetTrigger(thunderHash);
	}
}
