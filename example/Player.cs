using System;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml;
using Adman;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's part for a player at a console: loads the scenes, runs the frames at 60 a second
/// and passes typed commands on as taps, touches, keys and trigger contacts.
/// </summary>
public static class Player
{
	const float Frame = 1f / 60f;

	public static void Main ()
	{
		Start ();
		Console.WriteLine (Screen ());
		string line;
		while ((line = Console.ReadLine ()) != null) {
			try {
				string said = Do (line);
				if (said != null) {
					Console.WriteLine (said);
				}
			} catch (Exception e) {
				Console.WriteLine ("error: " + e.Message);
			}
			Console.WriteLine (Screen ());
		}
	}

	public static void Start ()
	{
		Scenes.Register ();
		Engine.Load (0);
		Step ();
	}

	// One frame; a scene loaded at its end gets its own first frame too.
	static void Step ()
	{
		Engine.Step (Frame);
		if (Scenes.built) {
			Scenes.built = false;
			Engine.Step (Frame);
		}
	}

	public static void Wait (float seconds)
	{
		for (int i = (int)Math.Round (seconds * 60); i > 0; i--) {
			Step ();
		}
	}

	// A button a tap can reach: visible, interactable and not covered.
	static Button Reachable (string name)
	{
		return UnityEngine.Object.FindObjectsOfType<Button> ().FirstOrDefault (b => b.gameObject.name == name && b.interactable
			&& !(Scenes.covers.TryGetValue (b.gameObject, out GameObject cover) && cover.activeInHierarchy));
	}

	/// <summary>
	/// Carries out one command and the frames it takes; returns what it has to say, or null.
	/// </summary>
	public static string Do (string line)
	{
		string[] w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (w.Length == 0) {
			return null;
		}
		switch (w [0]) {
		case "wait":
			Wait (float.Parse (w [1], CultureInfo.InvariantCulture));
			return null;
		case "hold":
		case "let":
			Button held = Reachable (w [1]);
			if (held == null || !Scenes.holds.ContainsKey (held.gameObject)) {
				return "can't " + w [0] + " " + w [1];
			}
			Scenes.holds [held.gameObject] [w [0] == "hold" ? 0 : 1] ();
			break;
		case "touch":
			Input.touches.Add (new Touch { phase = TouchPhase.Moved, position = new Vector2 (float.Parse (w [1]), float.Parse (w [2])) });
			break;
		case "key":
			if (!Enum.TryParse (w [1], out KeyCode key)) {
				return "no key " + w [1];
			}
			Input.keysDown.Add (key);
			break;
		case "trigger":
			GameObject obj = GameObject.Find (w [1]);
			Collider2D col = UnityEngine.Object.FindObjectsOfType<Collider2D> ().FirstOrDefault (c => c.CompareTag (w [2]));
			if (obj == null || col == null) {
				return "no " + w [1] + " or no collider tagged " + w [2];
			}
			obj.SendMessage ("OnTriggerEnter2D", col);
			break;
		case "vast":
			return Vast (w [1]);
		case "userid":
			return UserIdResolver.resolve ().ToString ();
		default:
			Button button = Reachable (w [0]);
			if (button == null) {
				return "can't tap " + w [0];
			}
			button.onClick.Invoke ();
			break;
		}
		Step ();
		return null;
	}

	static string Vast (string file)
	{
		XmlDocument doc = new XmlDocument ();
		doc.Load (file);
		XmlAdData data = new XmlAdData ();
		VastXml.ForElementInXml (doc, data);
		AdmanData ad = VastXml.ParseXmlAdData (data);
		if (ad == null) {
			return "no ad";
		}
		StringBuilder s = new StringBuilder ();
		s.AppendLine ("ad " + ad.id + ", click " + ad.clickUrl + ", buy text " + ad.buyText);
		s.AppendLine ("sound " + ad.sound.url + ", " + ad.sound.duration + " s");
		if (ad.banner != null) {
			s.AppendLine ("banner " + ad.banner.url + ", " + ad.banner.width + "x" + ad.banner.height);
		}
		s.AppendLine ("skippable " + ad.settings.skippable + (ad.settings.skippable ? " after " + ad.settings.skipTime + " s" : ""));
		foreach (var e in ad.stats.Events) {
			s.AppendLine ("stat " + e.Key + ": " + string.Join (" ", e.Value));
		}
		return s.ToString ().TrimEnd ();
	}

	/// <summary>
	/// What the player sees: the scene, the open windows, the visible texts, bars, pictures and
	/// the buttons that can be tapped now.
	/// </summary>
	public static string Screen ()
	{
		StringBuilder s = new StringBuilder ();
		s.AppendLine ("== scene " + SceneManager.loadedSceneIndex + (Time.timeScale == 0 ? " (paused)" : ""));
		s.AppendLine ("windows: " + string.Join (", ", Scenes.windows.Where (g => g.activeInHierarchy).Select (g => g.name)));
		foreach (Text t in UnityEngine.Object.FindObjectsOfType<Text> ()) {
			s.AppendLine (t.gameObject.name + ": " + t.text);
		}
		foreach (Image i in UnityEngine.Object.FindObjectsOfType<Image> ()) {
			s.AppendLine (Scenes.bars.Contains (i) ? i.gameObject.name + ": " + i.fillAmount.ToString ("0.00") : i.gameObject.name + ": " + i.sprite?.name);
		}
		foreach (SpriteRenderer r in UnityEngine.Object.FindObjectsOfType<SpriteRenderer> ()) {
			Vector3 p = r.transform.position;
			s.AppendLine (r.gameObject.name + ": " + r.sprite?.name + " at " + p.x.ToString ("0.00") + ", " + p.y.ToString ("0.00"));
		}
		var buttons = UnityEngine.Object.FindObjectsOfType<Button> ().Where (b => Reachable (b.gameObject.name) == b);
		s.Append ("buttons: " + string.Join (" ", buttons.Select (b => b.gameObject.name + (Scenes.holds.ContainsKey (b.gameObject) ? "(hold/let)" : ""))));
		return s.ToString ();
	}
}
