/*
 * Plays this object's sound once, two seconds after EnemyAI's shared kill count equals exactly 4;
 * canGo stops repeat plays.
 */
using UnityEngine;
using System.Collections;

public class EnemyCounterKurtlar : MonoBehaviour {
	public static int enemyCount;
	
	private bool canGo = true;
	
	void Update(){
		if(enemyCount == 4){
			StartCoroutine(WaitAndGo());
		}
	}
	
	IEnumerator WaitAndGo(){
		yield return new WaitForSeconds(2);
		Go();
	}
	
	void Go(){
		if(canGo){
			canGo = false;
			audio.Play();
		}
	}
}
