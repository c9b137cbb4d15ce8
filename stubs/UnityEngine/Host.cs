// Stand-in for the phone's screen and fingers: the console host. It reads one command a line and
// prints the screen after each: the loaded scenes, each active label, each active texture's width,
// each object that a tap would reach, what audio plays and what a stand-in shows.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Host
	{
		/// <summary>Reads commands until the input ends.</summary>
		public static void Run(TextReader input, TextWriter output)
		{
			Engine.Tick();
			output.Write(Screen());
			string line;
			while ((line = input.ReadLine()) != null)
			{
				if (line.Trim().Length == 0) continue;
				output.WriteLine("> " + line.Trim());
				string problem = Command(line);
				if (problem != null) output.WriteLine(problem);
				output.Write(Screen());
			}
		}

		/// <summary>Carries out one command; gives what was wrong with it, or null.</summary>
		public static string Command(string line)
		{
			string[] words = line.Trim().Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			string arg = words.Length > 1 ? string.Join(" ", words.Skip(1)) : "";
			switch (words[0])
			{
				case "tap":
					if (!Tap(arg)) return "nothing to tap named '" + arg + "'";
					// A finger's tap or press takes a frame, as on the phone.
					Engine.Tick();
					return null;
				case "wait":
					if (!float.TryParse(arg, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds) || seconds < 0) return "wait takes seconds, such as: wait 1.5";
					Engine.Wait(seconds);
					return null;
				case "press":
				case "release":
					bool down = words[0] == "press";
					GameObject target = tappable(arg);
					if (target != null) target.SendMessage("OnPress", down, SendMessageOptions.DontRequireReceiver);
					else if (arg.StartsWith("Button")) Input.SetButton(arg, down);
					else return "no button or object named '" + arg + "'";
					Engine.Tick();
					return null;
				case "axis":
					if (words.Length != 3 || !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float value)) return "axis takes a name and a value, such as: axis Horizontal 1";
					Input.SetAxis(words[1], Mathf.Clamp(value, -1f, 1f));
					return null;
				case "touch":
				case "move":
					if (words.Length != 3 || !float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
						|| !float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out float y)) return words[0] + " takes X and Y, such as: " + words[0] + " 100 200";
					Input.SetTouch(words[0] == "touch" ? TouchPhase.Began : TouchPhase.Moved, new Vector2(x, y));
					Engine.Tick();
					return null;
				case "lift":
					if (Input.touchCount == 0) return "no finger is down";
					Input.SetTouch(TouchPhase.Ended, Input.GetTouch(0).position);
					Engine.Tick();
					return null;
				case "objects":
					foreach (GameObject go in Engine.Objects().Where(o => o.activeInHierarchy && (o.GetComponent<Collider>() != null || o.GetComponent<Animator>() != null)))
					{
						Engine.Show("object: " + go.name + " [" + go.tag + "] at " + go.transform.position + ", turned " + go.transform.eulerAngles.y.ToString("0", CultureInfo.InvariantCulture));
					}
					return null;
				case "show":
					return null;
				default:
					return "unknown command '" + words[0] + "': tap, wait, press, release, axis, touch, move, lift, objects, show";
			}
		}

		/// <summary>A click on the active object of that name whose collider is enabled, as NGUI sends it.</summary>
		public static bool Tap(string objectName)
		{
			GameObject target = tappable(objectName);
			if (target == null) return false;
			target.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			target.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
			target.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
			return true;
		}

		private static GameObject tappable(string objectName)
		{
			return Engine.Objects().LastOrDefault(go => go.name == objectName && go.activeInHierarchy && isTappable(go));
		}

		private static bool isTappable(GameObject go)
		{
			Collider c = go.GetComponent<Collider>();
			return c != null && c.enabled && go.layer == LayerMask.NameToLayer("GUI");
		}

		/// <summary>The screen as text; what the stand-ins showed is printed once.</summary>
		public static string Screen()
		{
			List<GameObject> shown = Engine.Objects().Where(go => go.activeInHierarchy).ToList();
			System.Text.StringBuilder s = new System.Text.StringBuilder();
			s.AppendLine("== " + (Engine.LoadedScenes.Count == 0 ? "(no scene)" : string.Join(" + ", Engine.LoadedScenes)) + " ==");
			foreach (GameObject go in shown)
			{
				foreach (UILabel label in go.components.OfType<UILabel>())
				{
					if (label.enabled && !string.IsNullOrEmpty(label.text)) s.AppendLine("  " + go.name + ": " + label.text.Replace("\n", " / "));
				}
			}
			List<string> textures = shown.SelectMany(go => go.components.OfType<UITexture>()).Where(t => t.enabled).Select(t => t.name + " " + t.width).ToList();
			if (textures.Count > 0) s.AppendLine("  textures: " + string.Join(", ", textures));
			List<string> buttons = shown.Where(isTappable).Select(go => go.name).ToList();
			if (buttons.Count > 0) s.AppendLine("  buttons: " + string.Join(", ", buttons));
			foreach (GameObject go in shown)
			{
				foreach (AudioSource a in go.components.OfType<AudioSource>())
				{
					if (a.isPlaying) s.AppendLine("  music: " + a.clip.name + (a.loop ? " (loop)" : "") + (a.mute || a.volume <= 0.0f ? " (muted)" : ""));
				}
			}
			foreach (string line in Engine.Shown) s.AppendLine("  " + line);
			Engine.Shown.Clear();
			return s.ToString();
		}
	}
}
