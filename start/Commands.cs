using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

// The host's part: starts the game (Scene.Load) and plays it from typed commands, one a line, as
// touches, held presses, waits and the contacts Unity's physics would report. See README.
public class Commands {

	public static void Main() {
		Console.SetOut(new Collapsed(Console.Out));
		var game = new Commands();
		string line;
		while ((line = Console.ReadLine()) != null && game.Run(line)) { }
	}

	public Commands() {
		Scene.Load();
		Wait(1f);
	}

	// Runs one command; false on quit.
	public bool Run(string line) {
		var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (parts.Length == 0 || parts[0].StartsWith("#")) return true;
		Collapsed.seen.Clear();
		var arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
		switch (parts[0]) {
			case "quit": return false;
			case "wait": Wait(Number(arg)); break;
			case "press": Host.MouseHeld = true; Host.Step(); break;
			case "release": Host.MouseHeld = false; Host.Step(); break;
			case "hold": Run("press"); Wait(Number(arg)); Run("release"); break;
			case "tap": Tap(arg); break;
			case "hit": Hit(arg); break;
			case "drag": Drag(Number(arg)); break;
			case "show": Show(); break;
			default: Console.WriteLine("unknown command: " + parts[0]); break;
		}
		return true;
	}

	static float Number(string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	public static void Wait(float seconds) {
		for (int i = 0; i < (int) System.Math.Round(seconds / Host.FrameTime); i++) Host.Step();
	}

	// The newest active object of that name.
	public static GameObject Find(string name) {
		return Host.SceneObjects.LastOrDefault(go => go.name == name && go.activeInHierarchy);
	}

	// A touch on the object: pointer-down and click reach its handlers, then the button's short
	// animation plays out. Names that no object has go to GUI buttons (OnGUI).
	void Tap(string name) {
		var go = Find(name);
		if (!go) {
			Host.GuiTap = name;
			Host.Step();
			if (Host.GuiTap != null) Console.WriteLine("nothing named " + name);
			Host.GuiTap = null;
			return;
		}
		var coll = go.GetComponent<Collider2D>();
		if (coll && !coll.enabled) {
			Console.WriteLine(name + " does not take touches now");
			return;
		}
		var data = new PointerEventData();
		foreach (var h in go.GetComponents<MonoBehaviour>().Where(b => b.enabled).OfType<IPointerDownHandler>().ToList()) h.OnPointerDown(data);
		foreach (var h in go.GetComponents<MonoBehaviour>().Where(b => b.enabled).OfType<IPointerClickHandler>().ToList()) h.OnPointerClick(data);
		Wait(0.2f);
	}

	// The ball in play: the casino ball while the casino menu is on screen, else the shot ball.
	static Collider2D Ball() {
		var casino = Find("CasinoMenu");
		if (casino && Mathf.Abs(casino.transform.position.y) < 1f) return Find("CasinoBall").GetComponent<Collider2D>();
		var ammo = LevelManager._ ? LevelManager._.ammo : null;
		return ammo && ammo.currentBall ? ammo.currentBall.GetComponentInChildren<Collider2D>() : null;
	}

	// The contact Unity's physics would report between the ball in play and the object, on both sides.
	void Hit(string name) {
		var go = Find(name);
		var ball = Ball();
		if (!go || !ball) {
			Console.WriteLine(!go ? "nothing named " + name : "no ball in play");
			return;
		}
		var coll = go.GetComponent<Collider2D>();
		if (coll.isTrigger) {
			Host.Send(go, "OnTriggerEnter2D", ball);
			Host.Send(ball.gameObject, "OnTriggerEnter2D", coll);
		} else {
			Host.Send(go, "OnCollisionEnter2D", new Collision2D(ball, ball.transform.position));
			Host.Send(ball.gameObject, "OnCollisionEnter2D", new Collision2D(coll, ball.transform.position));
		}
		Host.Step();
	}

	// A vertical swipe of dy world units over a third of a second.
	void Drag(float dy) {
		var start = new Vector3(Screen.width / 2f, Screen.height / 2f, 0f);
		var pixels = Screen.height / (2f * Camera.main.orthographicSize);
		Host.MousePosition = start;
		Host.MouseHeld = true;
		for (int i = 1; i <= 20; i++) {
			Host.Step();
			Host.MousePosition = start + Vector3.up * dy * pixels * i / 20f;
		}
		Host.MouseHeld = false;
		Wait(0.5f);
	}

	// What the screen holds: each visible text with its object's name, then the game's numbers.
	public static void Show() {
		var cam = Camera.main.transform.position;
		var halfHeight = Camera.main.orthographicSize;
		var halfWidth = halfHeight * Screen.width / Screen.height;
		foreach (var go in Host.SceneObjects.Where(g => g.activeInHierarchy)) {
			var p = go.transform.position;
			if (Mathf.Abs(p.x - cam.x) > halfWidth + 0.1f || Mathf.Abs(p.y - cam.y) > halfHeight + 0.1f) continue;
			var shown = go.GetComponent<MeshRenderer>();
			if (shown && !shown.enabled) continue;
			var typo = go.GetComponent<TypogenicText>();
			var mesh = go.GetComponent<TextMesh>();
			var text = typo ? typo.Text : mesh ? mesh.text : null;
			if (!string.IsNullOrEmpty(text)) Console.WriteLine(go.name + ": " + text);
		}
		Console.WriteLine("score " + GameManager.score + ", balls " + LevelManager.balls + ", bonus score " + Score.dto.bonusScore
			+ ", highscore " + Score.dto.highscore);
	}
}

// Like Unity's console with Collapse on: during one command, a log line repeated (ScrollableMenu
// logs its page every frame) shows once. Outward actions, in brackets, always show.
class Collapsed : TextWriter {
	public static readonly HashSet<string> seen = new HashSet<string>();
	readonly TextWriter output;

	public Collapsed(TextWriter output) {
		this.output = output;
	}

	public override Encoding Encoding { get { return output.Encoding; } }

	public override void Write(char value) {
		output.Write(value);
	}

	public override void WriteLine(string value) {
		if (seen.Add(value) || value.StartsWith("[")) output.WriteLine(value);
	}
}
