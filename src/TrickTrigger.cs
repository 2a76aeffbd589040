/*
 * When the player enters, shows a prompt and arms F; pressing F hides the prompt and enables Trick
 * on this object.
 */
using UnityEngine;

public class TrickTrigger : MonoBehaviour {
 	
 	public GUITexture guiTextureToShow;
 	
 	private bool canPressF;
 	
 	private Trick trickScript;
 	
 	void Start(){
 		trickScript = gameObject.GetComponent<Trick>();
 	}
 	
 	void OnTriggerEnter(Collider c){
 			if(c.tag == "Player"){
 				guiTextureToShow.active = true;
 				canPressF = true;
 			}
 	}
 	
 	void Update(){
 		if(canPressF && Input.GetKeyDown(KeyCode.F)){
 			guiTextureToShow.enabled = false;
 			trickScript.enabled = true;
 		}
 	}
}
