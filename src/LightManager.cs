/*
 * Alternates two lights: light1 is on while sin(time·speed) exceeds 0.5, which is one third of
 * each cycle, and light2 the rest of the time.
 */
using UnityEngine;

public class LightManager : MonoBehaviour {
	private float wave;
	public float speed;
	public GameObject light1, light2;
	
	void Update(){
		wave = Mathf.Sin(Time.time * speed);
		if(wave > 0.5f){
			light1.SetActive(true);
			light2.SetActive(false);
		}
		else{
			light1.SetActive(false);
			light2.SetActive(true);
		}
	}
}
