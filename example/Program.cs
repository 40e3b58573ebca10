// The start: does the engine's part for the scenes "Game" and "Adventure 1". It builds them
// (Scenes.cs), runs their frames, reads the player's commands and prints the screen.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Object = UnityEngine.Object;

public static class Program {
	/// <summary>
	/// The current scene's buttons and taps, set by its builder.
	/// </summary>
	public static Dictionary<string, Action<string>> commands;
	public static Transform ground;

	public static void Main(string[] args) {
		if (args.Length > 0) {
			PlayerPrefs.UseFile(args[0]);
		}
		bool quit = false;
		Application.quitting += () => quit = true;
		Start();
		Console.Write(Screen());
		string line;
		while (!quit && (line = Console.ReadLine()) != null && line.Trim() != "quit") {
			try {
				Run(line.Trim());
			} catch (Exception e) {
				Console.WriteLine(e.Message);
			}
			Console.Write(Screen());
		}
	}

	public static void Start() {
		SceneManager.builders["Game"] = Scenes.BuildGame;
		SceneManager.builders["Adventure 1"] = Scenes.BuildAdventure;
		Engine.physics = Physics;
		SceneManager.LoadScene("Game");
		Step(0.1f);
	}

	/// <summary>
	/// One frame; a scene it loads gets its first frame too.
	/// </summary>
	public static void Step(float deltaTime) {
		if (Engine.Frame(deltaTime)) {
			Engine.Frame(0f);
		}
	}

	/// <summary>
	/// Time passes only with "wait"; other commands take one frame of no time.
	/// </summary>
	public static void Run(string command) {
		string[] words = command.Split(' ', 2);
		string arg = words.Length > 1 ? words[1] : string.Empty;
		if (words[0] == "wait") {
			for (int i = 0; i < Math.Round(double.Parse(arg) * 10); i++) {
				Step(0.1f);
			}
			return;
		}
		if (words[0] == "back") {
			Input.PressKey(KeyCode.Escape);
		}
		else if (commands.ContainsKey(words[0])) {
			commands[words[0]](arg);
		}
		else {
			Console.WriteLine("Unknown command: " + command);
			return;
		}
		Step(0f);
	}

	/// <summary>
	/// Every Text active in the hierarchy, the player and the falling objects.
	/// </summary>
	public static string Screen() {
		StringBuilder s = new StringBuilder();
		foreach (Text t in Object.FindObjectsOfType<Text>()) {
			s.AppendLine(t.gameObject.name + ": " + t.text);
		}
		foreach (DataManager d in Object.FindObjectsOfType<DataManager>()) {
			s.AppendLine("Experience bar: " + d.exprProgress.rectTransform.sizeDelta.x + " of 1010, skin: " + d.playerSkin.material.mainTexture.name
				+ ", decorations: " + string.Join(", ", Object.FindObjectsOfType<Accessory>().Select(a => a.name)));
		}
		FallingDiamond[] falling = Object.FindObjectsOfType<FallingDiamond>();
		for (int k = 0; k < falling.Length; k++) {
			bool skull = falling[k].GetComponent<SpriteRenderer>().sprite == falling[k].skullSprite;
			s.AppendLine("Falling " + k + ": " + falling[k].transform.position + (skull ? " skull" : string.Empty));
		}
		return s.ToString();
	}

	/// <summary>
	/// Taps falling object K, with the mouse button down for that frame.
	/// </summary>
	public static void Tap(string arg) {
		Input.PressMouseButton();
		Object.FindObjectsOfType<FallingDiamond>()[int.Parse(arg)].gameObject.SendMessage("OnMouseDown");
	}

	/// <summary>
	/// A falling object reaching the ground, or within 1 unit of another, gets OnTriggerEnter.
	/// </summary>
	static void Physics() {
		FallingDiamond[] falling = Object.FindObjectsOfType<FallingDiamond>();
		foreach (FallingDiamond d in falling) {
			Vector3 p = d.transform.position;
			if (d.gameObject.activeInHierarchy && p.y <= ground.position.y) {
				d.gameObject.SendMessage("OnTriggerEnter", ground.GetComponent<Collider>());
			}
			foreach (FallingDiamond other in falling) {
				Vector3 q = other.transform.position;
				if (other != d && d.gameObject.activeInHierarchy && other.gameObject.activeInHierarchy
					&& (p.x - q.x) * (p.x - q.x) + (p.y - q.y) * (p.y - q.y) < 1f) {
					d.gameObject.SendMessage("OnTriggerEnter", other.GetComponent<Collider>());
				}
			}
		}
	}
}
