/*
 * Plays one camera-switch trick from start to finish, using simulated time and key presses. The
 * player enters the trigger, presses F, fills the two combo bars with E and Q, and the bars fade
 * out once the security camera turns off.
 */
using GGJ;
using UnityEngine;
using Xunit;

public class TrickTests : Run {
	[Fact]
	public void TrickFillsTheBarsThenSwitchesTheCameraOffAndFadesThem() {
		PlayerControllerIS player = Player();
		GameObject securityCamera = new GameObject("Security Camera");
		ComboBarController bars = Host.Spawn<ComboBarController>("Combo Bars", c => {
			c.redBar = Host.Spawn<Fader>("Red Bar").guiTexture;
			c.blueBar = Host.Spawn<Fader>("Blue Bar").guiTexture;
		});
		// The bars start fully transparent and under the hidden bar object, so the test can watch
		// them fade in and out.
		foreach(GUITexture bar in new[] { bars.redBar, bars.blueBar }) {
			bar.color = new Color(1, 1, 1, 0);
			bar.transform.parent = bars.transform;
		}
		bars.gameObject.SetActive(false);
		TrickTrigger trigger = Host.Spawn<TrickTrigger>("Trick", t => {
			t.guiTextureToShow = Host.Spawn<GUITexture>("Press F");
			t.guiTextureToShow.gameObject.SetActive(false);
			Trick trick = t.gameObject.AddComponent<Trick>();
			trick.enabled = false;
			trick.comboBarCont = bars;
			trick.securityCamera = securityCamera.transform;
			trick.eIncrease = trick.qIncrease = 600;
			trick.eLimit = trick.qLimit = 30;
			trick.pressRate = 0.1f;
		});
		// Pressing F before the player has entered the trigger must leave the bars hidden.
		Host.Run(0.5f);
		Host.Press(KeyCode.F);
		Assert.False(bars.gameObject.active);

		trigger.gameObject.SendMessage("OnTriggerEnter", player.GetComponent<CharacterController>());
		Assert.True(trigger.guiTextureToShow.active);
		Host.Press(KeyCode.F);
		Assert.False(trigger.guiTextureToShow.enabled);
		Host.Run(1.1f);
		Assert.True(bars.gameObject.active);
		Assert.Equal(1, bars.redBar.color.a);

		foreach(KeyCode key in new[] { KeyCode.E, KeyCode.E, KeyCode.E, KeyCode.Q, KeyCode.Q }) {
			Host.Press(key);
			Host.Run(0.2f);
		}
		// Scales are compared to three decimal places against fractions of the 30 limit, taken
		// after three E presses and two Q presses, each followed by 0.2 seconds.
		Assert.Equal(20.1f / 30, bars.redBar.transform.localScale.x, 3);
		Assert.Equal(10.1f / 30, bars.blueBar.transform.localScale.x, 3);
		Assert.True(securityCamera.active);
		Host.Press(KeyCode.Q);
		Assert.False(securityCamera.active);
		Host.Run(1.1f);
		Assert.Equal(0, bars.redBar.color.a);
		Assert.Equal(0, bars.blueBar.color.a);
	}
}
