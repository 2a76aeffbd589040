/*
 * Shows two hint textures until Space is first pressed in a run, using a static flag on
 * MainMenuManager. It then fades the blur by lerping its iterations toward zero and disables the
 * blur once iterations drop below 1.
 */
using UnityEngine;
using GGJ;

public class MenuControl : MonoBehaviour {
	public BlurEffect blurEffect;
	public float acceleration;
	private bool startLerp;
	
	public GUITexture yey, yey2;
	
	void Start(){

        if (!MainMenuManager.hasInitialGUIViewed)
        {
            yey.active = true;
            yey2.active = true;
        }
        else
        {
            yey.active = false;
            yey2.active = false;
        }

            
            
	}
	
	void Update(){
		
		if(Input.GetKeyDown(KeyCode.Space)){
			MainMenuManager.Instance.InitialGUIHasViewed();
			
			startLerp = true;
			yey.active = false;
			yey2.active = false;
			}
		
		if(startLerp){
			
			// The int cast truncates, which makes each step lose at least one: 3 at t 0.1 gives
			// 2.7, then 2, and 1 gives 0.9, then 0.
			blurEffect.iterations = (int) (Mathf.Lerp(blurEffect.iterations, 0, Time.deltaTime * acceleration));
			
			}
			
			if(blurEffect.iterations < 1){
				blurEffect.enabled = false;
				
				}
		
		
	}
}
