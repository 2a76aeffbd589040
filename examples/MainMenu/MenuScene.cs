using System.Reflection;
using GGJ;
using UnityEngine;

/// <summary>
/// Scene 0, the menu, built as the scene holds it, with blank speech clips of two seconds.
/// </summary>
public static class MenuScene {
	public static MenuCameraLerp Build() {
		SpeechCollection speech = Host.Spawn<SpeechCollection>("Speech", s => {
			foreach(FieldInfo f in typeof(SpeechCollection).GetFields()) {
				f.SetValue(s, new AudioClip(f.Name, 2));
			}
		});
		K1Controller k1 = Host.Spawn<K1Controller>("K1");
		K2Controller k2 = Host.Spawn<K2Controller>("K2");
		Host.Spawn<MainMenuManager>("MainMenuManager", m => {
			Host.Set(m, "_speechCollection", speech);
			Host.Set(m, "_k1Controller", k1);
			Host.Set(m, "_k2Controller", k2);
		});
		return Host.Spawn<MenuCameraLerp>("Main Camera", camera => {
			camera.tag = "MainCamera";
			camera.gameObject.AddComponent<Camera>();
			BlurEffect blur = camera.gameObject.AddComponent<BlurEffect>();
			blur.iterations = 4;
			camera.dp = camera.gameObject.AddComponent<DepthOfFieldScatter>();
			camera.posToGo1 = new GameObject("Table View").transform;
			camera.posToGo1.position = new Vector3(0, 2, 5);
			camera.posToGo1.rotation = Quaternion.Euler(20, 0, 0);
			camera.posSpeed = camera.rotSpeed = 1;
			camera.k1Cont = k1;
			camera.k2Cont = k2;
			Host.Spawn<MenuControl>("MenuControl", control => {
				control.blurEffect = blur;
				control.acceleration = 1;
				control.yey = Host.Spawn<GUITexture>("Intro");
				control.yey2 = Host.Spawn<GUITexture>("Intro 2");
			});
		});
	}
}
