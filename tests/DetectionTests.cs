/*
 * Checks that a security camera and two spotlights catch a player they can see, show their capture
 * effects and then reload the current level, with each scene built from code and the host clock
 * advanced in steps.
 */
using UnityEngine;
using Xunit;

public class DetectionTests : Run {
	[Fact]
	public void SecurityCameraCatchesASeenPlayerInEachMode() {
		// Modes pair includeRaycast with different: raycast only, neither, and different only. In
		// the first two the player is always available and only its side, z 5 or -5, decides seen;
		// in the different mode it always stands at z 5 and only playerIsAvaliable decides.
		foreach(bool[] mode in new[] { new[] { true, false }, new[] { false, false }, new[] { false, true } }) {
			foreach(bool seen in new[] { false, true }) {
				Host.Reset();
				Level(2);
				PlayerControllerIS player = Player(new Vector3(0, 0, seen || mode[1] ? 5 : -5));
				CameraDetection camera = Host.Spawn<CameraDetection>("Security Camera", c => {
					c.player = c.raycastDetectable = player.transform;
					c.includeRaycast = mode[0];
					c.different = mode[1];
					c.detectionAngleX = 30;
					c.detectionDistance = 10;
					c.offset = 0.2f;
					c.yakalandin = new GameObject("Caught");
					c.yakalandin.SetActive(false);
					c.glow = c.gameObject.AddComponent<GlowEffect>();
					c.glow.enabled = false;
					c.playerAvaliablity = c.gameObject.AddComponent<PlayerAvaliablity>();
					c.playerAvaliablity.playerIsAvaliable = seen || !mode[1];
				});
				Host.Run(1);
				Assert.Equal(seen, camera.yakalandin.active);
				Assert.Equal(seen, camera.glow.enabled && camera.glow.glowIntensity > 0);
				Host.Run(2.1f);
				// A seen player causes one reload of level 2 within the 3.1 s of the case; an
				// unseen one loads nothing.
				Assert.Equal(seen ? new[] { 2 } : new int[0], Host.loaded);
			}
		}
	}

	[Fact]
	public void SpotlightLosesAPlayerStillInsideAfterTheWait() {
		Level(3);
		PlayerControllerIS player = Player(new Vector3(0, 0, 3));
		Collider playerCollider = player.GetComponent<CharacterController>();
		SpotlightTrigger[] spotlights = new SpotlightTrigger[2];
		// Two beams hang under lamps at x 0 and x 10 and each is told the player entered; only the
		// second is told the player left, 0.5 s later and before its 1 s wait ends.
		for(int i = 0; i < 2; i++) {
			GameObject lamp = Place("Spotlight", new Vector3(i * 10, 5, 0));
			lamp.AddComponent<Animator>();
			spotlights[i] = Host.Spawn<SpotlightTrigger>("Beam", s => {
				s.transform.parent = lamp.transform;
				s.player = player.transform;
				s.waitTime = 1;
				s.light2 = new GameObject("Light").transform;
				s.light2.gameObject.SetActive(false);
				s.cm = Host.Spawn<Camera>("Camera");
				s.fb = s.gameObject.AddComponent<FastBloom>();
				s.fb.enabled = false;
			});
			spotlights[i].gameObject.SendMessage("OnTriggerEnter", playerCollider);
		}
		Host.Run(0.5f);
		spotlights[1].gameObject.SendMessage("OnTriggerExit", playerCollider);
		Host.Run(1);
		// Only the beam the player stayed in should react: its light on, its lamp's animator off,
		// a field of view above 60 and the bloom on, with the lamp turned to face the player; a
		// single reload of level 3 follows.
		foreach(SpotlightTrigger s in spotlights) {
			bool lost = s == spotlights[0];
			Assert.Equal(lost, s.light2.gameObject.active);
			Assert.Equal(lost, !s.transform.parent.GetComponent<Animator>().enabled);
			Assert.Equal(lost, s.cm.fieldOfView > 60);
			Assert.Equal(lost, s.fb.enabled && s.fb.intensity > 0);
		}
		Assert.True(Vector3.Angle(spotlights[0].transform.parent.forward, player.transform.position - spotlights[0].transform.parent.position) < 1);
		Host.Run(1.6f);
		Assert.Equal(new[] { 3 }, Host.loaded);
	}
}
