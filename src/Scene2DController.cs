using UnityEngine;

/// <summary>
/// The manager of the helicopter's 2D scene.
/// </summary>
public class Scene2DController : GGJ.MonoManager<Scene2DController> {
	public void HelicopterIsDead() {
	}
}
