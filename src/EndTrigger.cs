/*
 * When a Player-tagged collider enters, hides the weapon, enables the glow, plays a clip and loads
 * scene 0 three seconds later. dieFadeOut does the same toward a given index.
 */
using UnityEngine;
using System.Collections;

public class EndTrigger : MonoBehaviour {

	public Transform m4a1;
	public GlowEffect glow;
	
	public AudioClip abc;
	void OnTriggerEnter(Collider C){
		if(C.tag == "Player")
		{
		m4a1.gameObject.SetActive(false);
		glow.enabled = true;
		
		StartCoroutine(FadeOutAndLoad(0, 0));
		}
	}

	public void dieFadeOut(int index){
		
		glow.enabled = true;
		StartCoroutine(FadeOutAndLoad(0, index));
		
	}
	
	IEnumerator FadeOutAndLoad(float ts, int levelIndex){
		
		
		
		// Runs once before the wait, so the intensity rises by a single frame's amount.
		glow.glowIntensity += Time.deltaTime*5;
		
		
		audio.clip = abc;
		audio.Play();
		

		yield return new WaitForSeconds(3);
		
		// Only a return to the menu (index 0) records the finished scene; MainMenuManager reads it
		// to choose its cutscene.
		if(levelIndex == 0)
			PlayerPrefs.SetInt("lastLoadedScene", Application.loadedLevel);
		
		Application.LoadLevel(levelIndex);
		
	}
	
}
