/*
 * On Return, starts the K2 animation, sharpens depth of field and asks MainMenuManager to play its
 * cutscene with LoadLevel as the callback. From then on it eases the camera toward posToGo1.
 * Pressing Return again restarts the cutscene.
 */
using UnityEngine;
using System.Collections;
using GGJ;

public class MenuCameraLerp : MonoBehaviour {
	public Transform posToGo1;
	public Transform posToGo2;
	public float posSpeed;
	public float rotSpeed;
	private bool GoTo1;
	
	public Animator k1, k2;
	public K2Controller k2Cont;
	public K1Controller k1Cont;
	public AudioClip audio1, audio2;
	
	public DepthOfFieldScatter dp;
	void Update(){
		if(Input.GetKeyDown(KeyCode.Return)){
			
                k2Cont.PlayAnimation(K2Controller.State.MasadaPlaniGoster);
          
            GoTo1 = true;
			dp.focalLength = 15;

            MonoManager<MainMenuManager>.Instance.ActivateMe(LoadLevel);
		}
		
		if(GoTo1){
			// A per-frame fraction of the remaining distance gives an ease-out that approaches the
			// target without a fixed end time.
			transform.position = Vector3.Lerp(transform.position, posToGo1.position, Time.deltaTime*posSpeed);
			transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.Euler(posToGo1.eulerAngles.x, posToGo1.eulerAngles.y, posToGo1.eulerAngles.z), Time.deltaTime*rotSpeed); 
			}
	}

    void LoadLevel()
    {
        // Loads the scene after the last finished one: a stored 2 loads scene 3, and the default 0
        // loads scene 1.
        int index = PlayerPrefs.GetInt("lastLoadedScene", 0);
        Application.LoadLevel(index + 1);
    }
		
	IEnumerator audios(){
		audio.clip = audio1;
		audio.Play();
		
		yield return new WaitForSeconds(audio1.length);
		
		audio.clip = audio2;
		audio.Play();
		
		yield return new WaitForSeconds(audio2.length + 1);
		
		Application.LoadLevel(1);
	}
}
