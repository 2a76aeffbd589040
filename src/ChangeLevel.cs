/*
 * Waits time seconds after this object starts, then loads the scene at build index level;
 * ChangeLevelVoid schedules the same delayed load from other code.
 */
using UnityEngine;
using System.Collections;

public class ChangeLevel : MonoBehaviour {
	public int level;
	public float time;
	// Use this for initialization
	void Start () {
		ChangeLevelVoid(level, time);
	}
	
	public void ChangeLevelVoid(int levelToChange, float waitTime){
		StartCoroutine(WaitForLevelChange(levelToChange, waitTime));
	}
	
	IEnumerator WaitForLevelChange(int levelToChange, float time){
		yield return new WaitForSeconds(time);
		Application.LoadLevel(levelToChange);
	}
}
