using System.Collections;
using UnityEngine;

/// <summary>
/// The manager of the helicopter's 2D scene: it starts the take-off when the scene starts, and takes
/// the game back to the menu once the helicopter is done.
/// </summary>
public class Scene2DController : GGJ.MonoManager<Scene2DController>
{
	[SerializeField] private Helicopter _helicopter;
	
	void Start()
	{
		_helicopter.TakeOff();
	}
	
	/// <summary>
	/// Waits 2 s so the destroy effect can play, then records this scene for the menu and loads it.
	/// A crash has already asked for the level to reload, which ends the scene and this wait with it.
	/// </summary>
	public void HelicopterIsDead()
	{
		StartCoroutine(ReturnToMenu());
	}
	
	IEnumerator ReturnToMenu()
	{
		yield return new WaitForSeconds(2);
		PlayerPrefs.SetInt("lastLoadedScene", Application.loadedLevel);
		Application.LoadLevel(0);
	}
}
