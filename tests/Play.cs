using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// Each test starts on empty PlayerPrefs with the output captured, and plays through the
/// example's scenes and commands as the program runs.
/// </summary>
public class Play {
	readonly StringWriter output = new StringWriter();

	public Play() {
		CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
		Console.SetOut(output);
		PlayerPrefs.DeleteAll();
		AudioListener.volume = 1f;
		UnityEngine.Random.InitState(1);
	}

	/// <summary>
	/// Starts the program on saved progress, given as keys each followed by its value.
	/// </summary>
	protected void Start(params string[] saved) {
		for (int i = 0; i < saved.Length; i += 2) {
			PlayerPrefs.SetString(saved[i], saved[i + 1]);
		}
		Program.Start();
	}

	protected void Run(params string[] commands) {
		foreach (string command in commands) {
			Program.Run(command);
		}
	}

	protected void Shows(params string[] lines) {
		string[] screen = Program.Screen().Split(Environment.NewLine);
		foreach (string line in lines) {
			Assert.Contains(line, screen);
		}
	}

	/// <summary>
	/// What was printed since the last call.
	/// </summary>
	protected string Printed() {
		string s = output.ToString();
		output.GetStringBuilder().Clear();
		return s;
	}

	protected static T Find<T>() where T : Object {
		return Object.FindObjectsOfType<T>()[0];
	}

	protected static string Saved(string key) {
		return PlayerPrefs.GetString(key);
	}
}
