using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;
using UnityEngine;

/// <summary>
/// The game's start: scene 0, the menu, with this program doing the engine's part. It runs 60
/// frames a second; each line typed is the key pressed on the next frame (Space, Return).
/// </summary>
public static class Program {
	public static void Main() {
		ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
		Stopwatch sinceInputEnded = new Stopwatch();
		Thread reader = new Thread(() => {
			string line;
			while((line = Console.ReadLine()) != null) {
				lines.Enqueue(line);
			}
			sinceInputEnded.Start();
		});
		reader.IsBackground = true;
		reader.Start();

		MenuScene.Build();
		Stopwatch clock = Stopwatch.StartNew();
		for(int frame = 1; Host.loaded.Count == 0 && sinceInputEnded.Elapsed.TotalSeconds < 60; frame++) {
			string line;
			KeyCode key;
			if(lines.TryDequeue(out line) && Enum.TryParse(line.Trim(), true, out key)) {
				Host.Press(key);
			} else {
				Host.Frame();
			}
			int wait = (int)(frame * 1000 / 60 - clock.ElapsedMilliseconds);
			if(wait > 0) {
				Thread.Sleep(wait);
			}
		}
		Host.Quit();
		if(Host.loaded.Count > 0) {
			Console.WriteLine(Host.loaded[0]);
		}
	}
}
