// The start: plays the Unity player's part. It builds the game's scene (objects, names, tags,
// components and the cross references the scripts' fields and Find calls need), loads it, runs
// frames of 1/30 s and turns typed commands into taps. Usage: Host [PREFS_FILE] < commands
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

static class Program
{
	static int Main(string[] args)
	{
		PlayerPrefs.UseFile(args.Length > 0 ? args[0] : "game.prefs");
		Scene.Build();
		EngineHost.Load();
		Frame(1);

		string line;
		while (!Application.isQuitting && (line = Console.ReadLine()) != null)
		{
			line = line.Split('#')[0].Trim();
			if (line.Length > 0)
			{
				Console.WriteLine("> " + line);
				Command(line);
			}
		}
		if (!Application.isQuitting)
		{
			Application.Quit();
		}
		EngineHost.Quit();
		return 0;
	}

	static void Frame(int nCount)
	{
		for (int i = 0; i < nCount && !Application.isQuitting; i++)
		{
			EngineHost.Frame();
		}
	}

	static void Command(string line)
	{
		string[] w = line.Split(' ', 2);
		string arg = w.Length > 1 ? w[1].Trim() : string.Empty;
		switch (w[0])
		{
		case "tap":
			string[] n = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			Tap(int.Parse(n[0]), n.Length > 1 ? int.Parse(n[1]) : 0);
			break;
		case "press":
			Accelerator()?.SendMessage("OnPress", true);
			break;
		case "release":
			GameObject go = Accelerator();
			go?.SendMessage("OnPress", false);
			go?.SendMessage("OnClick");
			Input.MouseUp();
			break;
		case "wait":
			Frame((int)Math.Round(double.Parse(arg, System.Globalization.CultureInfo.InvariantCulture) * 30));
			return;
		case "type":
			if (!TouchScreenKeyboard.Finish(arg))
			{
				Console.WriteLine("[Host] no keyboard is open");
			}
			break;
		case "back":
			Input.KeyDown(KeyCode.Escape);
			break;
		case "show":
			Show();
			return;
		case "quit":
			Application.Quit();
			break;
		default:
			Console.WriteLine("[Host] unknown command: " + line);
			return;
		}
		Frame(1);
	}

	// A tap as NGUI sends it to the button under the finger: press, release, click.
	static void Tap(int nIndex, int nSub)
	{
		CCommonBtnManager btn = Object.FindObjectsOfType<CCommonBtnManager>().FirstOrDefault(b => b.m_nIndex == nIndex && b.m_nSubIndex == nSub);
		if (btn == null)
		{
			Console.WriteLine("[Host] no button " + nIndex + " " + nSub + " on the screen");
			return;
		}
		btn.SendMessage("OnPress", true);
		btn.SendMessage("OnPress", false);
		btn.SendMessage("OnClick");
	}

	static GameObject Accelerator()
	{
		return Object.FindObjectsOfType<CInGameButtonManager>().FirstOrDefault()?.gameObject;
	}

	// What the screen shows: active, visible labels and sprites that are not moved off the screen.
	static void Show()
	{
		foreach (GameObject go in EngineHost.AllObjects().Where(g => g.activeInHierarchy))
		{
			Vector3 pos = go.transform.position;
			if (Math.Abs(pos.x) >= 5000f || Math.Abs(pos.y) >= 5000f)
			{
				continue;
			}
			foreach (UIWidget widget in go.GetComponents<UIWidget>().Where(c => c.enabled && c.alpha > 0f))
			{
				if (widget is UILabel label)
				{
					Console.WriteLine("label " + Path(go) + ": " + label.text.Replace("\n", "\\n"));
				}
				else if (widget is UISprite sprite)
				{
					Console.WriteLine("sprite " + Path(go) + ": " + sprite.spriteName);
				}
			}
		}
	}

	static string Path(GameObject go)
	{
		return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
	}
}
