// The host's part: builds the scenes in code and feeds the game its input.
using System;
using UnityEngine;
using static UnityEngine.PlayerLoop;

/// <summary>
/// Relies on the statics of PlayerLoop, imported at the top: levels, keys, touch, running, Load and
/// Frame all live there.
/// </summary>
public static class Game
{
	public static void Main()
	{
		Begin();
		// Stops at the end of input or as soon as the game quits, printing one line of frame text
		// per input line.
		for (string line; running && (line = Console.ReadLine()) != null;)
			Console.WriteLine(Play(line));
	}

	public static void Begin()
	{
		levels["Loader"] = () => new GameObject("Loader").AddComponent<ScneLoad>();
		levels["CarScene"] = CarScene;
		running = true;
		// Load clears all objects first, so calling Begin again rebuilds the scene objects.
		Load("Loader");
		Frame();
	}

	public static string Play(string line)
	{
		int frames = 1;
		// Keys and touch last for every frame of this call, so "430,700 30" holds a touch at
		// (430,700) for 30 frames. A word that is neither a pair nor a number must name a KeyCode,
		// or Enum.Parse throws.
		keys.Clear();
		touch = null;
		foreach (var word in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
			if (word.Split(',') is [var x, var y])
				touch = new Vector3(int.Parse(x), int.Parse(y), 0);
			else if (int.TryParse(word, out var count))
				frames = count;
			else
				keys.Add(Enum.Parse<KeyCode>(word));
		// Zero frames, or a game that has already quit, give an empty string.
		string text = "";
		for (; frames > 0 && running; frames--)
			text = Frame();
		return text;
	}

	static void CarScene()
	{
		foreach (var y in new[] { 0, 10, 20 })
			new GameObject("Road").AddComponent<RoadGoing>().transform.position = new Vector3(0, y, 0);
		new GameObject("Name");
		var score = new GameObject("Score").AddComponent<TextMesh>();
		// Frame and Find skip inactive objects, but the copies that Instantiate makes of the
		// prefabs start active.
		var spawner = new GameObject("Spawner") { active = false };
		spawner.AddComponent<SpawnMaster>().objects = new[] { Prefab("Car", "enemy"), Prefab("Bomb", "bomb") };
		var car = new GameObject("Player").AddComponent<BoxCollider2D>().gameObject.AddComponent<CarControl>();
		car.transform.position = new Vector3(0, -2, 0);
		(car.score, car.spawner, car.explode, car.gm) =
			(score.transform, spawner.transform, new GameObject("Explosion") { active = false }, new Texture { name = "Game Over" });
	}

	static GameObject Prefab(string name, string tag) =>
		new GameObject(name) { tag = tag, active = false }.AddComponent<Obstacle>().gameObject.AddComponent<BoxCollider2D>().gameObject;
}
