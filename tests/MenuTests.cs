/*
 * Runs the main menu: Program.Main reads key names from the console, the intro overlay shows only
 * on the first menu visit of a run, and Return plays a cutscene chosen by lastLoadedScene before
 * loading the next level.
 */
using System.IO;
using System.Linq;
using GGJ;
using UnityEngine;
using Xunit;

public class MenuTests : Run {
	[Fact]
	public void StartRunsTheMenuOnTypedKeysUntilLevelOneLoads() {
		// Each console line names a key pressed in turn: Space clears the intro and Return starts
		// the cutscene, so the output must end with level 1 loaded.
		System.Console.SetIn(new StringReader("Space\nReturn\n"));
		string output = Output(Program.Main);
		Assert.Contains("K2: trigger trigMasayaVur", output);
		Assert.Contains("MainMenuManager: plays _guvenlikProblemDegil", output);
		Assert.EndsWith("Level 1 loaded\n1\n", output.Replace("\r", ""));
	}

	[Fact]
	public void IntroShowsOnTheFirstVisitAndSpaceClearsItAndTheBlur() {
		MenuScene.Build();
		MenuControl control = (MenuControl)Object.FindObjectOfType(typeof(MenuControl));
		Host.Frame();
		Assert.True(control.yey.active && control.yey2.active);

		Host.Press(KeyCode.Space);
		Assert.False(control.yey.active || control.yey2.active);
		Assert.True(MainMenuManager.hasInitialGUIViewed);
		// Right after Space the blur is still on with fewer than 4 iterations; 0.1 s later it has
		// none and is off.
		Assert.True(control.blurEffect.iterations < 4 && control.blurEffect.enabled);
		Host.Run(0.1f);
		Assert.Equal(0, control.blurEffect.iterations);
		Assert.False(control.blurEffect.enabled);

		// Loading the menu again and rebuilding it must not bring the intro back, since
		// hasInitialGUIViewed stays set.
		Application.LoadLevel(0);
		Host.Frame();
		MenuScene.Build();
		control = (MenuControl)Object.FindObjectOfType(typeof(MenuControl));
		Host.Frame();
		Assert.False(control.yey.active || control.yey2.active);
	}

	[Fact]
	public void ReturnPlaysTheCutsceneOfTheLastSceneThenLoadsTheNext() {
		// The first Awake in a run starts from the opening, whatever was stored.
		PlayerPrefs.SetInt("lastLoadedScene", 3);
		// Indexed by scene: the expected triggers on both characters, the last speech clip and the
		// least time to the load, which must come within 0.1 s of it.
		string[] k1 = { "", "trigMasadaGoster trigKafayiHayirDiyeSalla", "trigKafayiHayirDiyeSalla", "trigMasadaTiklayarakGoster", "trigMasadaGoster" };
		string[] k2 = { "trigMasadaPlaniGoster trigMasayaVur", "trigHelalKocuma trigMasayaVur", "trigMasadaPlaniGoster", "trigHelalKocuma", "" };
		string[] lastClip = { "_guvenlikProblemDegil", "_asansor", "_helikopter", "_alayina", "_eeNeYapicazSimdi_Last" };
		float[] seconds = { 6, 9.5f, 6, 8, 1 };
		for(int scene = 0; scene <= 4; scene++) {
			MenuCameraLerp camera = MenuScene.Build();
			float distance = Vector3.Distance(camera.transform.position, camera.posToGo1.position);
			Host.Press(KeyCode.Return);
			float start = Time.time;
			Assert.Equal(15, camera.dp.focalLength);
			Host.Frame();
			Assert.True(Vector3.Distance(camera.transform.position, camera.posToGo1.position) < distance);
			AudioSource speech = MainMenuManager.Instance.audio;
			// Frames run one by one until a new level appears, so the elapsed time is measured to
			// a single frame.
			while(Host.loaded.Count == scene) {
				Host.Frame();
			}
			Assert.InRange(Time.time - start, seconds[scene], seconds[scene] + 0.1f);
			Assert.Equal(scene + 1, Host.loaded.Last());
			Assert.Equal(lastClip[scene], speech.clip.name);
			Assert.Equal(k1[scene], Triggers(camera.k1Cont));
			Assert.Equal(("trigMasadaPlaniGoster " + k2[scene]).Trim(), Triggers(camera.k2Cont));
			// The level's end records it, as EndTrigger does.
			PlayerPrefs.SetInt("lastLoadedScene", scene + 1);
		}

		// With lastLoadedScene 5 the menu asks for an index past the last level; the warning is
		// printed and nothing loads, so the count stays at 5.
		MenuScene.Build();
		string output = Output(() => {
			Host.Press(KeyCode.Return);
			Host.Run(10);
		});
		Assert.Contains("Warning: Invalid level index.", output);
		Assert.Equal(5, Host.loaded.Count);

		// Quitting must reset lastLoadedScene to 0.
		Host.Quit();
		Assert.Equal(0, PlayerPrefs.GetInt("lastLoadedScene", -1));
	}
}
