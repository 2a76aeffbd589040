/*
 * Exercises the player controller with input held through Host.axes, Host.keys and Host.mouse:
 * walk and run speeds, jumping, crouching, mouse look, click-to-move and taking damage.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : Run {
	[Fact]
	public void PlayerWalksRunsOnStaminaJumpsAndCrouches() {
		PlayerControllerIS player = Player();
		Host.axes["Vertical"] = 1;
		Host.Run(1);
		// The first second is left out so any speed-up is excluded; the next second should cover
		// about 2 units at a walk.
		float z = player.transform.position.z;
		Host.Run(1);
		Assert.True(player.isWalking);
		Assert.InRange(player.transform.position.z - z, 1.9f, 2.1f);

		Host.keys.Add(KeyCode.LeftShift);
		Host.Run(0.5f);
		// Running covers 2.5 to 3.1 units in half a second; 2 s later stamina is spent and the
		// player walks again although Shift is still held.
		z = player.transform.position.z;
		Host.Run(0.5f);
		Assert.True(player.isRunning);
		Assert.InRange(player.transform.position.z - z, 2.5f, 3.1f);
		Host.Run(2);
		Assert.True(player.isWalking);
		Host.keys.Clear();

		// The jumped trigger fires on landing, not on take-off; with camAnimator cleared a second
		// jump must print nothing.
		Host.Press(KeyCode.Space);
		Assert.True(player.transform.position.y > 0);
		Assert.Equal("", Triggers(player.cameraHolder));
		Host.Run(1);
		Assert.Equal(0, player.transform.position.y);
		Assert.Equal("jumped", Triggers(player.cameraHolder));
		player.camAnimator = null;
		Host.Press(KeyCode.Space);
		Assert.Equal("", Output(() => Host.Run(1)));

		CharacterController capsule = player.GetComponent<CharacterController>();
		// C halves the capsule at once, to height 1 with centre -0.5, while the camera holder
		// eases from 1.6 to 0.8 over a second; C again restores both.
		Host.Press(KeyCode.C);
		Assert.Equal(1, capsule.height);
		Assert.Equal(-0.5f, capsule.center.y);
		Host.Run(1);
		Assert.Equal(0.8f, player.cameraHolder.localPosition.y, 2);
		Host.Press(KeyCode.C);
		Host.Run(1);
		Assert.Equal(2, capsule.height);
		Assert.Equal(1.6f, player.cameraHolder.localPosition.y, 2);
	}

	[Fact]
	public void MouseYawsThePlayerAndPitchesTheCameraWithinNinetyDegrees() {
		PlayerControllerIS player = Player();
		CameraControllerIS look = Host.Spawn<CameraControllerIS>("Eyes", c => {
			c.player = player.transform;
			c.sensitivity = new Vector2(1, 1);
			c.turnSmooth = c.camSmoothing = 1;
			c.transform.parent = player.cameraHolder;
		});
		// Mouse X 1 and Mouse Y -1 for about 0.5 s, then 2 s to settle, should yaw the player and
		// pitch the camera to 31 degrees; holding Mouse Y 1 for 4 s must stop at 270, the -90
		// degree limit.
		Host.axes["Mouse X"] = 1;
		Host.axes["Mouse Y"] = -1;
		Host.Frame();
		Assert.InRange(player.transform.eulerAngles.y, 0.1f, 0.9f);
		Host.Run(0.5f);
		Host.axes.Clear();
		Host.Run(2);
		Assert.Equal(31, player.transform.eulerAngles.y, 1);
		Assert.Equal(31, look.transform.localEulerAngles.x, 1);

		Host.axes["Mouse Y"] = 1;
		Host.Run(4);
		Assert.Equal(270, look.transform.localEulerAngles.x, 1);
	}

	[Fact]
	public void ClickOnTheGroundTurnsAndMovesTheCharacterThere() {
		// A collider of radius 1000 centred 1000 below gives ground whose top touches the origin;
		// both cameras look straight down, so a click at the screen centre lands under each
		// camera, at the origin and at (0, 0, -4).
		Place("Ground", new Vector3(0, -1000, 0)).AddComponent<CapsuleCollider>().radius = 1000;
		PlayerControllerIS player = Player(new Vector3(3, 0, 0));
		player.mouseFollower = true;
		player.currentCamera.transform.position = new Vector3(0, 10, 0);
		player.currentCamera.transform.rotation = Quaternion.Euler(90, 0, 0);
		moveOnMouseClick walker = Host.Spawn<moveOnMouseClick>("Walker", w => {
			w.transform.position = new Vector3(0, 0, 3);
			w.currentCam = player.currentCamera;
		});
		Camera own = Host.Spawn<Camera>("Walker Camera", c => {
			c.transform.position = new Vector3(0, 10, -4);
			c.transform.rotation = Quaternion.Euler(90, 0, 0);
		});
		moveOnMouseClick ownWalker = Host.Spawn<moveOnMouseClick>("Own Walker", w => w.currentCam = own);
		Host.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2, 0);
		Host.mouse.Add(0);
		Host.Run(0.2f);
		Host.mouse.Clear();
		Host.Run(3);
		// Each mover stops 0.4 to 0.6 units short of its point and faces it: the player from x 3
		// turns to 270, the walker from z 3 to 180.
		Assert.InRange(player.transform.position.magnitude, 0.4f, 0.6f);
		Assert.Equal(270, player.transform.eulerAngles.y, 1);
		Assert.InRange(walker.transform.position.magnitude, 0.4f, 0.5f);
		Assert.Equal(180, walker.transform.eulerAngles.y, 1);
		Assert.InRange(Vector3.Distance(ownWalker.transform.position, new Vector3(0, 0, -4)), 0.4f, 0.5f);
	}

	[Fact]
	public void HurtShowsTheBloodAndDeathLoadsLevelFourAfterTheFade() {
		PlayerControllerIS player = Player();
		Host.Frame();
		// A small hit tilts the camera and fills the blood overlay at once; within 1 s the tilt is
		// gone and the overlay half faded.
		player.Hurt(10);
		Assert.True(player.cameraShake.localEulerAngles.x > 0);
		Host.Frame();
		Assert.InRange(player.bloodyScreen.color.a, 0.9f, 1);
		Host.Run(1);
		Assert.InRange(player.bloodyScreen.color.a, 0.1f, 0.9f);
		Assert.Equal(0, player.cameraShake.localEulerAngles.x, 1);

		// A fatal hit turns on the glow at once, and level 4 loads between 2.9 and 3.1 s later
		// without recording lastLoadedScene.
		player.Hurt(5000);
		Assert.True(player.endTrigger.glow.enabled);
		Host.Run(2.9f);
		Assert.Empty(Host.loaded);
		Host.Run(0.2f);
		Assert.Equal(new[] { 4 }, Host.loaded);
		Assert.Equal(-1, PlayerPrefs.GetInt("lastLoadedScene", -1));
	}
}
