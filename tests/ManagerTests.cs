/*
 * Tests the singleton base MonoManager through Scene2DController, and the Fader's alpha steps and
 * limits.
 */
using GGJ;
using UnityEngine;
using Xunit;

public class ManagerTests : Run {
	[Fact]
	public void InstanceFindsTheManagerAndASecondCopyDestroysItself() {
		HelicopterScene(true);
		Scene2DController manager = (Scene2DController)Object.FindObjectOfType(typeof(Scene2DController));
		Assert.Same(manager, MonoManager<Scene2DController>.Instance);

		// A second manager must destroy itself on spawning, and the first one, still the Instance,
		// must survive a level load.
		Scene2DController copy = Host.Spawn<Scene2DController>("Copy");
		Assert.True(copy == null);
		Assert.Same(manager, MonoManager<Scene2DController>.Instance);

		Application.LoadLevel(2);
		Host.Frame();
		Assert.False(manager == null);
		Assert.Same(manager, MonoManager<Scene2DController>.Instance);
	}

	[Fact]
	public void FaderMovesTheAlphaToItsLimitsAndReversesMidway() {
		Fader fader = Host.Spawn<Fader>("Cover", f => {
			Host.Set(f, "_minFade", 0.2f);
			Host.Set(f, "_fadePerSeconds", 0.5f);
		});
		GUITexture texture = fader.guiTexture;
		fader.FadeIn();
		Host.Run(0.2f);
		Assert.Equal(0.4f, texture.color.a, 3);

		// FadeOut from alpha 0.4 for 0.4 s at 0.5 per second gives 0.6, so a fade turns around
		// from the current alpha; one more second clamps at 1 and ends the fade, and a 2 s FadeIn
		// stops at _minFade 0.2.
		fader.FadeOut();
		Host.Run(0.4f);
		Assert.Equal(0.6f, texture.color.a, 3);
		Host.Run(1);
		Assert.Equal(1, texture.color.a);
		Assert.False(fader.isFading);

		fader.FadeIn();
		Host.Run(2);
		Assert.Equal(0.2f, texture.color.a);
	}
}
