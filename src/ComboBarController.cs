using UnityEngine;
using GGJ;

/// <summary>
/// The trick's red and blue combo bars. A bar's width, its x scale from 0 to 1, shows its value over
/// its max value. Each bar's Fader brings it in and out.
/// </summary>
public class ComboBarController : MonoBehaviour {
	
	public GUITexture redBar;
	public GUITexture blueBar;
	
	private float redMaxValue = 1;
	private float blueMaxValue = 1;
	
	/// <summary>
	/// The bars appear. Fader's FadeOut is the one that raises the alpha.
	/// </summary>
	public void FadeIn() {
		redBar.GetComponent<Fader>().FadeOut();
		blueBar.GetComponent<Fader>().FadeOut();
	}
	
	/// <summary>
	/// The bars go. Fader's FadeIn lowers the alpha until they are gone.
	/// </summary>
	public void FadeOut() {
		redBar.GetComponent<Fader>().FadeIn();
		blueBar.GetComponent<Fader>().FadeIn();
	}
	
	public void SetRedComboBarMaxValue(float value) {
		redMaxValue = value;
	}
	
	public void SetRedComboBarValue(float value) {
		SetWidth(redBar, value / redMaxValue);
	}
	
	public void SetBlueComboBarMaxValue(float value) {
		blueMaxValue = value;
	}
	
	public void SetBlueComboBarValue(float value) {
		SetWidth(blueBar, value / blueMaxValue);
	}
	
	void SetWidth(GUITexture bar, float ratio) {
		Vector3 scale = bar.transform.localScale;
		scale.x = Mathf.Clamp(ratio, 0, 1);
		bar.transform.localScale = scale;
	}
}
