/*
 * Flashes childLight twice per Thunder call: on for 0.1 s, off for 0.15 s, on for 0.2 s, then off.
 */
using UnityEngine;
using System.Collections;

public class ThunderLight : MonoBehaviour {

	public Light childLight;
	
	public void Thunder () {
		StartCoroutine(Flash());
	}
	
	IEnumerator Flash(){
		childLight.enabled = true;
		yield return new WaitForSeconds(0.1f);
		childLight.enabled = false;
		yield return new WaitForSeconds(0.15f);
		childLight.enabled = true;
		yield return new WaitForSeconds(0.2f);
		childLight.enabled = false;
	}
}
