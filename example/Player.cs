// The player's side of the host: runs frames and turns command lines into input
// (press, swipe, tap, back, wait, look).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

public static class Player
{
	public const float Step = 1f / 60f;

	public static void Frame()
	{
		EngineHost.Frame(Step);
	}

	public static void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / Step) && !EngineHost.quit; i++) Frame();
	}

	// What a tk2d UI button does: SendMessage(method) to the scene object, then a frame.
	public static void Press(string name, string method)
	{
		GameObject go = Find(name);
		if (go == null) { Console.WriteLine("no object " + name); return; }
		go.SendMessage(method);
		Frame();
	}

	// The active object of that name first: a button's target may be a hidden panel.
	public static GameObject Find(string name)
	{
		return EngineHost.scene.FirstOrDefault(g => g.name == name) ?? EngineHost.all.FirstOrDefault(g => g.name == name);
	}

	static void Touch(float x, float y, TouchPhase phase)
	{
		EngineHost.mousePosition = new Vector3(x, y, 0);
		EngineHost.touches = new[] { new Touch(new Vector2(x, y), phase) };
		Frame();
	}

	// A finger down at x1 y1, moving to x2 y2 over the frames, lifted.
	public static void Swipe(float x1, float y1, float x2, float y2, int frames = 10)
	{
		Touch(x1, y1, TouchPhase.Began);
		for (int i = 1; i <= frames; i++)
			Touch(x1 + (x2 - x1) * i / frames, y1 + (y2 - y1) * i / frames, TouchPhase.Moved);
		Touch(x2, y2, TouchPhase.Ended);
	}

	public static void Tap(float x, float y)
	{
		Touch(x, y, TouchPhase.Began);
		Touch(x, y, TouchPhase.Ended);
	}

	public static void Back()
	{
		EngineHost.escape = true;
		Frame();
	}

	// What the screen shows: texts, sprites, fruits and bombs in view, friend cards, and sounds.
	public static string Look()
	{
		var s = new StringBuilder();
		foreach (GameObject go in EngineHost.scene.ToList())
		{
			TextMesh t = go.GetComponent<TextMesh>();
			tk2dSprite sp = go.GetComponent<tk2dSprite>();
			InviteLogic card = go.GetComponent<InviteLogic>();
			AudioSource a = go.GetComponent<AudioSource>();
			Vector3 p = Camera.main.WorldToScreenPoint(go.transform.position);
			if (t != null && t.text != "") s.AppendLine(go.name + ": " + t.text);
			if (sp != null && sp.spriteName != null) s.AppendLine(go.name + ": [" + sp.spriteName + "]");
			if ((go.tag == "fruit" || go.tag == "bomb") && p.x >= 0 && p.x <= Screen.width && p.y >= 0 && p.y <= Screen.height)
				s.AppendLine(go.tag + " " + go.name + " at " + (int)p.x + " " + (int)p.y);
			if (card != null && card.friend != null) s.AppendLine("card " + card.CardNumber + ": " + card.friend.first_name + " " + card.friend.last_name);
			if (a != null && a.isPlaying) s.AppendLine(go.name + " plays " + a.clip.name);
			if (a != null && !a.enabled) s.AppendLine(go.name + " is off");
		}
		return s.ToString();
	}

	// One command line; false once the game has quit.
	public static bool Do(string line)
	{
		string[] w = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) return !EngineHost.quit;
		Func<int, float> f = i => float.Parse(w[i], CultureInfo.InvariantCulture);
		switch (w[0])
		{
			case "press": Press(w[1], w[2]); break;
			case "swipe": Swipe(f(1), f(2), f(3), f(4), w.Length > 5 ? (int)f(5) : 10); break;
			case "tap": Tap(f(1), f(2)); break;
			case "back": Back(); break;
			case "wait": Wait(f(1)); break;
			case "look": Console.Write(Look()); break;
			default: Console.WriteLine("commands: press OBJECT METHOD, swipe X1 Y1 X2 Y2 [FRAMES], tap X Y, back, wait SECONDS, look"); break;
		}
		return !EngineHost.quit;
	}
}
