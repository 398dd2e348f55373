/*
 * Drives the game from the console. Main loads the scene named by the first argument, or
 * FIRST_SCENE, and exits with 1 if that fails. Each pass of its loop steps one frame by the real
 * time elapsed and prints new labels. When nothing is pending, it takes one command that ReadInput
 * queued from another thread. Run acts on the scene through the static root and script that Scenes
 * sets, and marks a Show for the next idle pass. A "wait" or "hold" sets s_dBusyUntil, which holds
 * back every later command until then, and a held button is released on the first pass after it.
 */
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Reflection;
using System.Threading;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Console host that plays the engine's part: it builds each scene, runs the frames in real time
/// and passes on the player's commands, one a line from standard input.
/// </summary>
public static class Program
{
	/// <summary>
	/// Filled by the input thread and drained one item per pass by the main loop; CompleteAdding at
	/// end of input lets the loop stop once the queue is empty.
	/// </summary>
	static BlockingCollection<string> s_commands = new BlockingCollection<string>();
	static Stopwatch s_clock = Stopwatch.StartNew();
	static double s_dBusyUntil;
	static PrefTimedButton s_heldButton;
	static bool s_bShowPending;

	public static int Main(string[] args)
	{
		Scenes.Install();
		if (!PlayerLoop.LoadSceneNow(args.Length > 0 ? args[0] : Scenes.FIRST_SCENE))
		{
			return 1;
		}
		new Thread(ReadInput) { IsBackground = true }.Start();

		GameObject shownRoot = null;
		bool bNewScene = false;
		int iLabelsShown = 0;
		double dLastFrame = s_clock.Elapsed.TotalSeconds;
		while (!Application.quitRequested)
		{
			double dNow = s_clock.Elapsed.TotalSeconds;
			PlayerLoop.Frame((float)(dNow - dLastFrame));
			dLastFrame = dNow;

			// iLabelsShown keeps its place across frames, so each drawn label is looked at once; a
			// label equal to the one before it is skipped, so "A", "A", "B" prints A and B.
			for (; iLabelsShown < GUI.labelsDrawn.Count; iLabelsShown++)
			{
				if (iLabelsShown == 0 || GUI.labelsDrawn[iLabelsShown] != GUI.labelsDrawn[iLabelsShown - 1])
				{
					Console.WriteLine("[label] " + GUI.labelsDrawn[iLabelsShown]);
				}
			}
			if (shownRoot != Scenes.root)
			{
				// A new scene is shown and takes commands after its first frame, once Start has run
				shownRoot = Scenes.root;
				bNewScene = true;
				s_bShowPending = false;
				continue;
			}
			if (bNewScene)
			{
				bNewScene = false;
				Show();
			}
			// While a wait or hold runs, frames still step but no command is taken.
			if (dNow < s_dBusyUntil)
			{
			}
			else if (s_heldButton != null)
			{
				ReleaseHeldButton();
			}
			else if (s_bShowPending)
			{
				s_bShowPending = false;
				Show();
			}
			else if (s_commands.IsCompleted)
			{
				break;
			}
			else if (s_commands.TryTake(out string sCommand))
			{
				if (sCommand == "quit")
				{
					break;
				}
				Run(sCommand.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries), dNow);
			}
			Thread.Sleep(15);
		}
		return 0;
	}

	static void ReadInput()
	{
		string sLine;
		while ((sLine = Console.ReadLine()) != null)
		{
			if (sLine.Trim().Length > 0)
			{
				s_commands.Add(sLine.Trim());
			}
		}
		s_commands.CompleteAdding();
	}

	static void Show()
	{
		Console.WriteLine("== " + PlayerLoop.activeScene + " ==");
		foreach (string sText in Scenes.VisibleTexts())
		{
			Console.WriteLine("  " + sText);
		}
	}

	static void Run(string[] words, double dNow)
	{
		Console.WriteLine("> " + string.Join(" ", words));
		// The second word is the seconds for wait and hold, read with the invariant culture so
		// "1.5" always parses; a missing or unparsable word gives 0.
		float fSeconds = words.Length > 1 && float.TryParse(words[1], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float f) ? f : 0f;
		switch (words[0])
		{
			case "wait":
				s_dBusyUntil = dNow + fSeconds;
				break;
			case "back":
				Input.PressKey(KeyCode.Escape);
				break;
			case "pause":
			case "resume":
				PlayerLoop.Pause(words[0] == "pause");
				break;
			case "show":
				break;
			case "toggle":
				Toggle toggle = Field(words[1]) as Toggle;
				toggle.isOn = !toggle.isOn;
				break;
			case "table":
				Scenes.root.GetComponentsInChildren<PrefToggleButton>()[int.Parse(words[1]) - 1].OnClick();
				break;
			case "hold":
				// The third word picks the timed button, counting from 1 among those in active
				// objects, depth first; without it the first one is held.
				s_heldButton = Scenes.root.GetComponentsInChildren<PrefTimedButton>()[words.Length > 2 ? int.Parse(words[2]) - 1 : 0];
				s_heldButton.OnPointerDown(new PointerEventData());
				s_dBusyUntil = dNow + fSeconds;
				break;
			default:
				// Any other word calls the public method of that name on the scene's script,
				// passing the second word when the method takes a parameter; an unknown word
				// prints a message and leaves no Show pending.
				MethodInfo method = Scenes.script.GetType().GetMethod(words[0], BindingFlags.Public | BindingFlags.Instance);
				if (method == null)
				{
					Console.WriteLine("Unknown command: " + words[0]);
					return;
				}
				method.Invoke(Scenes.script, method.GetParameters().Length == 0 ? null : new object[] { words[1] });
				break;
		}
		s_bShowPending = true;
	}

	static object Field(string sName)
	{
		return Scenes.script.GetType().GetField(sName).GetValue(Scenes.script);
	}

	/// <summary>The event system sends the release only to a button that is still active.</summary>
	static void ReleaseHeldButton()
	{
		if (s_heldButton.isActiveAndEnabled)
		{
			s_heldButton.OnPointerUp(new PointerEventData());
		}
		s_heldButton = null;
	}
}
