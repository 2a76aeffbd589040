/*
 * Covers the scripts that end levels, move a cinematic camera, flash thunder, alternate lights and
 * follow a target, each built on a new object with its fields set in the spawn callback. The level
 * exits share a pattern: effects and a clip play first, the menu, scene 0, loads only after a
 * delay, and lastLoadedScene then holds the level that was left.
 */
using UnityEngine;
using Xunit;

public class LevelTests : Run {
	[Fact]
	public void LevelExitsRecordTheSceneAndLoadTheMenuOrTheirLevel() {
		Level(2);
		EndTrigger end = Player().endTrigger;
		end.m4a1 = new GameObject("M4A1").transform;
		end.abc = new AudioClip("Victory", 3);
		string output = Output(() => {
			end.gameObject.SendMessage("OnTriggerEnter", Player().GetComponent<CharacterController>());
			Host.Run(2.9f);
		});
		// Entering the end trigger hides the weapon and turns on the glow; nothing loads after 2.9
		// s and the menu loads by 3.1 s, with level 2 recorded.
		Assert.False(end.m4a1.gameObject.active);
		Assert.True(end.glow.enabled && end.glow.glowIntensity > 0);
		Assert.Contains("End: plays Victory", output);
		Assert.Empty(Host.loaded);
		Host.Run(0.2f);
		Assert.Equal(new[] { 0 }, Host.loaded);
		Assert.Equal(2, PlayerPrefs.GetInt("lastLoadedScene", -1));

		Level(1);
		reachedTrigger reached = Host.Spawn<reachedTrigger>("Reached", r => {
			r.gameObject.AddComponent<AudioSource>();
			r.go = new GameObject("Building").transform;
			r.go.gameObject.SetActive(false);
			r.abc = new AudioClip("Alarm", 2);
		});
		output = Output(() => {
			reached.gameObject.SendMessage("OnTriggerEnter", Player().GetComponent<CharacterController>());
			Host.Run(1);
			// A second entry with a null collider must not replay the alarm, so the clip's first
			// and last positions in the output must match.
			reached.gameObject.SendMessage("OnTriggerEnter", null);
			Host.Run(1);
		});
		Assert.True(reached.go.gameObject.active);
		Assert.Equal(output.IndexOf("plays Alarm"), output.LastIndexOf("plays Alarm"));
		Assert.Empty(Host.loaded);
		Host.Run(0.2f);
		Assert.Equal(new[] { 0 }, Host.loaded);
		Assert.Equal(1, PlayerPrefs.GetInt("lastLoadedScene", -1));

		// ChangeLevel with level 5 and time 1 loads nothing at 0.9 s and scene 5 by 1.1 s, after
		// the earlier 0.
		Host.Spawn<ChangeLevel>("Change Level", c => {
			c.level = 5;
			c.time = 1;
		});
		Host.Run(0.9f);
		Assert.Equal(new[] { 0 }, Host.loaded);
		Host.Run(0.2f);
		Assert.Equal(new[] { 0, 5 }, Host.loaded);
	}

	[Fact]
	public void ClosingCinematicMovesTheCameraAndEndsInTheMenu() {
		Level(5);
		PlayerControllerIS player = Player();
		SmoothLookAt cinematic = Host.Spawn<SmoothLookAt>("Cinematic Camera", s => {
			s.gameObject.AddComponent<AudioSource>().clip = new AudioClip("Beep", 1);
			s.speech1 = new AudioClip("Speech", 4);
			s.target = Place("Target", new Vector3(0, 0, 10)).transform;
			s.switchTime = 2;
			s.camPos2 = Place("Second", new Vector3(0, 5, -10)).transform;
			s.lerpPos9 = Place("Ninth", new Vector3(4, 0, 4)).transform;
			s.camPosPL = s.lerpPos9;
			s.player = player.transform;
			s.playerAvaliability = player.gameObject.AddComponent<PlayerAvaliablity>();
			s.modelAnimator = player.modelAnims;
			s.light1 = s.light2 = s.light3 = Place("Light").transform;
			s.handUp = s.lightToActivate = Place("Hand Up").transform;
			s.handUp.gameObject.SetActive(false);
			s.thePrefab = new GameObject("Siren");
		});
		Transform camera = cinematic.transform;
		// The camera must face the target both with smooth on and with it off for a frame.
		Host.Run(1);
		Assert.True(Vector3.Angle(camera.forward, cinematic.target.position - camera.position) < 1);
		cinematic.smooth = false;
		Host.Frame();
		Assert.True(Vector3.Angle(camera.forward, cinematic.target.position - camera.position) < 1);
		cinematic.smooth = true;

		// SwitchCamera takes a name: Second eases the camera toward camPos2, ending 1.9 to 2 units
		// short after 3 s; an unknown name leaves it still; Ninth moves the player to lerpPos9 at
		// once.
		cinematic.SwitchCamera("Second");
		Host.Run(3);
		Assert.InRange(Vector3.Distance(camera.position, cinematic.camPos2.position), 1.9f, 2);
		Vector3 resting = camera.position;
		cinematic.SwitchCamera("Nowhere");
		Host.Run(0.5f);
		Assert.Equal(resting, camera.position);
		cinematic.SwitchCamera("Ninth");
		Assert.Equal(cinematic.lerpPos9.position, player.transform.position);

		string output = Output(() => {
			// Fourteenth must at once take away every control of the player, turn off the light,
			// show the raised hand, and within 1.1 s spawn a Siren copy and play both the beep and
			// the speech.
			cinematic.SwitchCamera("Fourteenth");
			Assert.False(cinematic.playerAvaliability.playerIsAvaliable || player.enabled || player.GetComponent<CharacterController>().enabled || player.modelAnims.enabled);
			Assert.False(cinematic.light1.gameObject.active);
			Assert.True(cinematic.handUp.gameObject.active);
			Host.Run(1.1f);
		});
		Assert.Contains(Object.FindObjectsOfType(typeof(Transform)), t => t.name == "Siren(Clone)");
		Assert.Contains("Cinematic Camera: plays Beep", output);
		Assert.Contains("Cinematic Camera: plays Speech", output);
		Assert.True(Vector3.Distance(camera.position, cinematic.camPosPL.position) < Vector3.Distance(resting, cinematic.camPosPL.position));
		// Counting from Fourteenth, nothing loads by 2.9 s and the menu loads by 3.1 s, recording
		// level 5.
		Host.Run(1.8f);
		Assert.Empty(Host.loaded);
		Host.Run(0.2f);
		Assert.Equal(new[] { 0 }, Host.loaded);
		Assert.Equal(5, PlayerPrefs.GetInt("lastLoadedScene", -1));
	}

	[Fact]
	public void ThunderFlashesTheLightPlaysAClipAndShakesTheCameraAgainAndAgain() {
		ThunderTimer timer = Host.Spawn<ThunderTimer>("Thunder", t => {
			t.gameObject.AddComponent<AudioSource>().clip = new AudioClip("Rain", 1);
			t.thunders = new[] { new AudioClip("Thunder", 3) };
			t.waitMin = t.waitMax = 1;
			t.thunderLight = Host.Spawn<ThunderLight>("Lightning", l => l.childLight = l.gameObject.AddComponent<Light>()).gameObject;
			t.thunderLight.SetActive(false);
			t.cam = new GameObject("Camera");
			t.camAnimator = t.cam.AddComponent<Animator>();
		});
		Light flash = timer.thunderLight.GetComponent<ThunderLight>().childLight;
		// With the wait fixed at 1 s the flash follows a set schedule: at 2.05 s the light is on,
		// 0.1 s later it is dark, 0.15 s after that lit again, and the camera has not shaken yet.
		foreach(float seconds in new[] { 2.05f, 0.1f, 0.15f }) {
			Host.Run(seconds);
			Assert.True(timer.thunderLight.active);
			Assert.Equal(seconds != 0.1f, flash.enabled);
		}
		Assert.Equal("", Triggers(timer.cam.transform));
		// Two more seconds end the flash, set the Thunder clip and shake the camera once.
		Host.Run(2);
		Assert.False(timer.thunderLight.active);
		Assert.Equal("Thunder", timer.audio.clip.name);
		Assert.Equal("thunder", Triggers(timer.cam.transform));
		// The camera roll follows sin(2t) times 5 degrees, wrapped into 0 to 360 as eulerAngles
		// reports it.
		Assert.Equal((Mathf.Sin(Time.time * 2) * 5 + 360) % 360, timer.cam.transform.eulerAngles.z, 2);
		// Six more seconds bring exactly one more thunder.
		Host.Run(6);
		Assert.Equal("thunder thunder", Triggers(timer.cam.transform));
	}

	[Fact]
	public void LightsAlternateOnTheSineOfTime() {
		LightManager lights = Host.Spawn<LightManager>("Lights", l => {
			l.speed = 1;
			l.light1 = new GameObject("Light 1");
			l.light2 = new GameObject("Light 2");
		});
		// Only two moments are checked: Light 1 alone at 1 s, Light 2 alone at 3 s.
		Host.Run(1);
		Assert.True(lights.light1.active && !lights.light2.active);
		Host.Run(2);
		Assert.True(!lights.light1.active && lights.light2.active);
	}

	[Fact]
	public void FollowCameraEasesBehindOrInFrontOfItsTargetAndLooksAtIt() {
		// The target stays at the origin, so the camera must settle at (1.8, 3, -3) behind or (0,
		// 3, 3) in front, and facing it means forward lines up with minus its position.
		SmoothFollow2 follow = Host.Spawn<SmoothFollow2>("Camera", f => f.target = new GameObject("Player").transform);
		foreach(bool behind in new[] { true, false }) {
			follow.followBehind = behind;
			Host.Run(2);
			Assert.Equal(0, Vector3.Distance(follow.transform.position, behind ? new Vector3(1.8f, 3, -3) : new Vector3(0, 3, 3)), 2);
			Assert.True(Vector3.Angle(follow.transform.forward, -follow.transform.position) < 1);
		}
	}
}
