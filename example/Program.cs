// The start: the engine's part for the game's loading scene (one GameObject carrying gameConfigs, ImageLoader and WebViewTest),
// then commands from standard input, one a line. Arguments: gameXML_ID, then portrait or landscape.
using System;
using UnityEngine;

public static class Program
{
	public static void Main (string[] args) {

		// Missing arguments give ID 0 and landscape; a non-numeric ID makes int.Parse throw.
		Load (args.Length > 0 ? int.Parse (args[0]) : 0, args.Length > 1 && args[1] == "portrait");
		for (string line; (line = Console.ReadLine ()) != null; ) Command (line);

	}

	public static void Load (int gameXML_ID, bool portrait) {

		// AddComponent runs Awake at once but Start only on the next frame, so fields set after
		// each call are in place before Start.
		GameObject loading = new GameObject ();
		loading.AddComponent<gameConfigs> ().gameXML_ID = gameXML_ID;
		ImageLoader loader = loading.AddComponent<ImageLoader> ();
		loader.isPortraitGame = portrait;
		loader.menuLevelName = "menu";
		loading.AddComponent<WebViewTest> ();

	}

	public static void Command (string line) {

		// Empty entries are dropped; an empty line reaches the default case and prints the help.
		string[] w = line.Split (new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);
		try {
			switch (w.Length > 0 ? w[0] : "") {
			// At 0.05 s a frame, wait 1 runs 20 frames.
			case "wait": Engine.Run (float.Parse (w[1])); break;
			case "page": gameConfigs.mee.runActions (w[1]); break;
			// Input set here lasts one frame; Frame clears it at its end.
			case "escape": Input.keyDown = KeyCode.Escape; Engine.Frame (); break;
			case "click": Input.mouseUp = true; Input.mousePosition = new Vector3 (float.Parse (w[1]), float.Parse (w[2]), 0); Engine.Frame (); break;
			case "moregames": gameConfigs.moreGames (); break;
			case "buypro": gameConfigs.buyPro (); break;
			case "popup": gameConfigs.mee.setPoupPos (float.Parse (w[1]), float.Parse (w[2]), int.Parse (w[3])); gameConfigs.mee.setPoupSize (float.Parse (w[4])); break;
			case "hidepopup": gameConfigs.mee.hidePoup (); break;
			case "level": Application.LoadLevel (w[1]); break;
			default: Console.WriteLine ("commands: wait SECONDS, page NAME, escape, click X Y, moregames, buypro, popup X Y Z SIZE, hidepopup, level NAME"); break;
			}
		} catch (Exception e) {
			Debug.LogError (e.Message);
		}

	}
}
