/*
 * Plays the 2D helicopter level from code: take-off, flight to the right under a following camera,
 * a boost on Space, and the two endings, reaching the goal or hitting a rock, plus a detector that
 * reacts only to the helicopter.
 */
using UnityEngine;
using Xunit;

public class HelicopterTests : Run {
	/// <summary>
	/// Stands in for physics contact: other gets a 2D collider and target's object is sent a
	/// collision with it; the caller's layer, 9 or 8, is what separates the goal from a rock.
	/// </summary>
	static void Hit(Component target, GameObject other) {
		other.AddComponent<Collider2D>();
		target.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(other.collider2D));
	}

	[Fact]
	public void HelicopterTakesOffFliesRightAndEndsOnTheGoalOrACrash() {
		Level(3);
		Helicopter helicopter = HelicopterScene();
		Host.Run(0.5f);
		Assert.Equal("takeOff", Triggers(helicopter));
		Assert.Equal(Vector3.zero, helicopter.transform.position);

		helicopter.gameObject.SendMessage("TakeOffIsDone", null);
		Host.Run(1);
		Transform lockCamera = ((Camera)Object.FindObjectOfType(typeof(Camera))).transform;
		Assert.True(helicopter.transform.position.x > 0.4f && helicopter.transform.position.y < -4);
		Assert.InRange(lockCamera.position.x, 0.1f, helicopter.transform.position.x + 5);
		float y = helicopter.rigidbody2D.velocity.y;
		// One press of Space leaves an energy ratio between 0.75 and 0.86 and lifts the vertical
		// speed by 0.8 to 1.
		Host.Press(KeyCode.Space);
		Assert.InRange(helicopter.remainedEnergyRatio, 0.75f, 0.86f);
		Assert.InRange(helicopter.rigidbody2D.velocity.y - y, 0.8f, 1);

		Hit(helicopter, new GameObject("Goal") { layer = 9 });
		// The helicopter is gone after 1.9 s but the menu loads only between 1.9 and 2.1 s,
		// recording level 3.
		Host.Run(1.9f);
		Assert.True(helicopter == null);
		Assert.Empty(Host.loaded);
		Host.Run(0.2f);
		Assert.Equal(new[] { 0 }, Host.loaded);
		Assert.Equal(3, PlayerPrefs.GetInt("lastLoadedScene", -1));

		Level(3);
		helicopter = HelicopterScene();
		Host.Frame();
		// A rock hit before TakeOffIsDone leaves the helicopter alive; the same hit after take-off
		// ends in a reload of level 3.
		Hit(helicopter, new GameObject("Rock") { layer = 8 });
		Assert.False(helicopter == null);
		helicopter.gameObject.SendMessage("TakeOffIsDone", null);
		Hit(helicopter, new GameObject("Rock") { layer = 8 });
		Host.Run(3);
		Assert.Equal(new[] { 3 }, Host.loaded);

		ChopperDetect detector = Host.Spawn<ChopperDetect>("Chopper Detect");
		// A plain bird must not trigger the detector; an object placed under a fresh helicopter
		// does, and loads scene 0.
		Hit(detector, new GameObject("Bird"));
		Host.Frame();
		Assert.Equal(new[] { 3 }, Host.loaded);
		Hit(detector, Place("Body", Vector3.zero, HelicopterScene().transform));
		Host.Frame();
		Assert.Equal(new[] { 3, 0 }, Host.loaded);
	}
}
