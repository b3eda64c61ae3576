// The host's part, what the Unity player does: loads level 0, runs frames from typed input lines
// ("<frames> [Axis=value]... [Name]...") and prints a status line after each.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		int at = Array.IndexOf(args, "--seed");
		// The seed is the word after --seed. If it is missing or not a number, int.Parse or the
		// index throws before anything loads.
		if (at >= 0) UnityEngine.Random.seed = int.Parse(args[at + 1]);
		Level.Register();
		// Register must come first; Load looks up the builder it stored.
		Engine.Load(0);
		string line;
		while (!Engine.quit && (line = Console.ReadLine()) != null)
		{
			var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
			int frames;
			// Every line must begin with a frame count. "30 Horizontal=1" runs 30 frames with that
			// axis held at 1.
			if (words.Length == 0 || !int.TryParse(words[0], out frames))
			{
				Console.WriteLine("? <frames> [Axis=value]... [Name]...   for example: 30 Horizontal=1 Vertical=-1, or 1 Fire1");
				continue;
			}
			var axes = words.Skip(1).Where(w => w.Contains('=')).Select(w => w.Split('=')).ToArray();
			// Values are parsed with the invariant culture, so "-0.5" reads the same whatever the
			// machine's locale.
			foreach (var axis in axes) Engine.SetAxis(axis[0], float.Parse(axis[1], CultureInfo.InvariantCulture));
			foreach (var name in words.Skip(1).Where(w => !w.Contains('=')))
			{
				KeyCode key;
				// A word that names a KeyCode is pressed as a key, any other as a button.
				// Engine.Frame clears both after the first frame of the batch.
				if (Enum.TryParse(name, out key)) Engine.Press(key);
				else Engine.Press(name);
			}
			for (int i = 0; i < frames && !Engine.quit; i++) Engine.Frame();
			// Axes are reset once the batch ends, so each one is held only for its own line's
			// frames.
			foreach (var axis in axes) Engine.SetAxis(axis[0], 0);
			Console.WriteLine(Status());
		}
	}

	/// <summary>The clip of the loudest music track playing, or null.</summary>
	public static string Music()
	{
		// Sorting by negative volume puts the loudest playing track first.
		return MusicControl.Instance.musics.Where(m => m.source.isPlaying).OrderBy(m => -m.source.volume).Select(m => m.clip.name).FirstOrDefault();
	}

	public static string Status()
	{
		var active = MovementControl.activeControlled;
		// Each crew entry is its name followed by its current health.
		var crew = UnityEngine.Object.FindObjectsOfType<MovementControl>().Select(c => c.name + " " + c.GetComponent<Attackable>().health);
		var monsters = UnityEngine.Object.FindObjectsOfType<MovementEnemy>().Where(m => !m.Dead).ToArray();
		return string.Format(CultureInfo.InvariantCulture, "t={0:F2} active={1} at {2} tile {3} | crew: {4} | arrows {9} | score {5} | monsters {6}, aggressive {7} | music {8}",
			Time.time, active ? active.name : "none", active ? active.transform.position.ToString() : "-",
			active && active.Tile ? active.Tile.pos.x + "," + active.Tile.pos.z : "-", string.Join(", ", crew),
			Score.Instance ? Score.Instance.amount : 0, monsters.Length, monsters.Count(m => m.Aggressive), Music() ?? "none",
			UnityEngine.Object.FindObjectsOfType<Projectile>().Length);
	}
}
