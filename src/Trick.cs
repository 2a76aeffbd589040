/*
 * Runs a two-stage key-mashing challenge on a combo bar. E presses fill the red bar until eValue
 * reaches eLimit; then Q presses fill the blue bar until qValue reaches qLimit, which hides
 * securityCamera and fades the bar out. Presses count only when more than pressRate seconds apart,
 * and both values decay every frame.
 */
using UnityEngine;

public class Trick : MonoBehaviour {
	
	private float eValue = 0.1f;
	private float qValue = 0.1f;
	public float eIncrease;
	public float eDecrease;
	public float eLimit;
	public float qIncrease;
	public float qDecrease;
	public float qLimit;
	
	
	
	private bool doneWithE;
	
	public float pressRate;
	private float lastPress;
	
	public ComboBarController comboBarCont;
	
	public Transform securityCamera;
	void Start () {
		lastPress = Time.time;
		comboBarCont.gameObject.SetActive(true);
		comboBarCont.FadeIn();
	}
	
	void Update () {
		if(!doneWithE){
			// Each accepted press adds eIncrease*deltaTime, so the gain depends on frame time;
			// eIncrease 100 adds about 1.67 at 60 fps. The bar is set before the addition, so it
			// shows the value from before this press.
			if(Input.GetKeyDown(KeyCode.E) && Time.time > pressRate + lastPress){
				comboBarCont.SetRedComboBarMaxValue(eLimit);
				comboBarCont.SetRedComboBarValue(eValue);
				lastPress = Time.time;
				eValue += eIncrease * Time.deltaTime;
			}
			eValue -= eDecrease * Time.deltaTime;
			
			// A value that decays to zero or below resets to the starting 0.1.
			if(eValue <= 0){
				eValue = 0.1f;
			}
			
			
			if(eValue >= eLimit){
				doneWithE = true;
			}
		}
		if(doneWithE){
			if(Input.GetKeyDown(KeyCode.Q) && Time.time > pressRate + lastPress){
				comboBarCont.SetBlueComboBarMaxValue(qLimit);
				comboBarCont.SetBlueComboBarValue(qValue);
				lastPress = Time.time;
				qValue += qIncrease * Time.deltaTime;
			}
			qValue -= qDecrease * Time.deltaTime;
			
			if(qValue <= 0){
				qValue = 0.1f;
			}
			
			
			if(qValue >= qLimit){
				print ("oldula");
				securityCamera.gameObject.SetActive(false);
				comboBarCont.FadeOut();
			}
		}
	}
}
