using UnityEngine;

/// <summary>
/// The trick's two combo bars.
/// </summary>
public class ComboBarController : MonoBehaviour {
	public void FadeIn() {
	}

	public void FadeOut() {
	}

	public void SetRedComboBarMaxValue(float value) {
	}

	public void SetRedComboBarValue(float value) {
	}

	public void SetBlueComboBarMaxValue(float value) {
	}

	public void SetBlueComboBarValue(float value) {
	}
}
