using System;
using System.IO;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

/// <summary>
/// The example's world, new for each test, its frames run without real-time waits.
/// </summary>
static class World {
	public static StringWriter output;

	public static void Start (int width = 640, int height = 1136) {
		Host.Clear ();
		Program.frameSleep = 0;
		output = new StringWriter ();
		Console.SetOut (output);
		Scenes.MainScene (width, height);
		Program.Run (0.1f);
	}

	public static void Do (params string[] lines) {
		foreach (string line in lines) Program.Execute (line);
	}

	public static string[] Stack () {
		return ScreenManager.instance.GetActiveScreens ().Select (screen => screen.name.Split ('_')[0]).ToArray ();
	}

	public static T Top<T> () {
		return ScreenManager.instance.GetActiveScreens ().Last ().GetComponentInChildren<T> ();
	}

	public static int Count (string text) {
		return output.ToString ().Split (text).Length - 1;
	}

	/// <summary>
	/// Runs frames in real time until the server's reply has done its work.
	/// </summary>
	public static void Until (Func<bool> done) {
		for (int i = 0; i < 300 && !done (); i++) {
			Host.Frame (1f / 30f);
			Thread.Sleep (10);
		}
		Assert.True (done ());
	}
}
