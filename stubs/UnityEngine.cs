// A plain stand-in for the Unity engine: the API the game calls, and a player loop shown as text.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine;

public enum KeyCode { A, D, Escape }
public record struct Vector3(float x, float y, float z);
public struct Quaternion { public static Quaternion identity; }
public record struct Rect(float x, float y, float width, float height);
public class GUIStyle { }
public record Collision2D(GameObject gameObject);

public class Object {
	public string name;
	public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
	{
		// Unlike Unity, the copy keeps the bare name and is active whatever the original's state.
		var copy = new GameObject(original.name) { tag = original.tag };
		copy.components.AddRange(original.components.Skip(1).Select(component => (Component)component.MemberwiseClone()));
		copy.components.ForEach(component => component.gameObject = copy);
		copy.transform.position = position;
		return copy;
	}
	/// <summary>
	/// Removal is immediate, while Unity defers it to the end of the frame.
	/// </summary>
	public static void Destroy(GameObject obj) => PlayerLoop.objects.Remove(obj);
}
public class Texture : Object { }

public class GameObject : Object {
	public bool active = true, started, visible;
	public string tag;
	public Transform transform;
	public List<Component> components = new();
	public List<Action> invokes = new();
	public GameObject(string name)
	{
		this.name = name;
		transform = AddComponent<Transform>();
		PlayerLoop.objects.Add(this);
	}
	public T AddComponent<T>() where T : Component, new()
	{
		components.Add(new T { gameObject = this });
		return (T)components[^1];
	}
	public static GameObject Find(string name) => PlayerLoop.objects.Find(o => o.active && o.name == name);
	public void Send(string message, params object[] args)
	{
		// Only public methods are found here, while Unity also calls private ones.
		foreach (var component in components)
			component.GetType().GetMethod(message)?.Invoke(component, args);
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public bool active { get => gameObject.active; set => gameObject.active = value; }
	public Component GetComponent(Type type) => gameObject.components.Find(type.IsInstanceOfType);
}
public class Transform : Component { public Vector3 position; public Quaternion rotation; }
public class TextMesh : Component { public string text; }
public class BoxCollider2D : Component { }

public class MonoBehaviour : Component {
	public void InvokeRepeating(string methodName, float time, float repeatRate)
	{
		// Counts frames at 60 per second and messages every component, not just this one as in
		// Unity; a repeat rate of 0.5 fires every 30 frames.
		int wait = (int)(time * 60);
		gameObject.invokes.Add(() => {
			if (wait-- > 0) return;
			wait = (int)(repeatRate * 60) - 1;
			gameObject.Send(methodName);
		});
	}
}

public static class Screen {
	public static int width, height;
	public static void SetResolution(int width, int height, bool fullscreen) => (Screen.width, Screen.height) = (width, height);
}

public static class PlayerPrefs {
	public static int GetInt(string key, int defaultValue) => File.Exists(key + ".pref") ? int.Parse(File.ReadAllText(key + ".pref")) : defaultValue;
	public static void SetInt(string key, int value) => File.WriteAllText(key + ".pref", value.ToString());
}

public static class GUI {
	/// <summary>
	/// Gives true on every frame the touch is inside the rectangle, while Unity reports a click
	/// once.
	/// </summary>
	public static bool Button(Rect r, string text, GUIStyle style) => PlayerLoop.touch is Vector3 p && p.x >= r.x && p.x < r.x + r.width && p.y >= r.y && p.y < r.y + r.height;
	public static bool RepeatButton(Rect position, string text, GUIStyle style) => Button(position, text, style);
	public static void DrawTexture(Rect position, Texture image) => PlayerLoop.drawn.Add(image.name);
	public static void Label(Rect position, string text, GUIStyle style) => PlayerLoop.drawn.Add(text.Replace('\n', ' '));
}

public static class Input { public static bool GetKey(KeyCode key) => PlayerLoop.keys.Contains(key); }

public static class Application {
	public static string loadedLevelName;
	public static void Quit() => PlayerLoop.running = false;
	public static void LoadLevel(string name) => PlayerLoop.pendingLevel = name;
}

public static class Random {
	public static int Range(int min, int max) => System.Random.Shared.Next(min, max);
	public static float Range(float min, float max) => System.Random.Shared.NextSingle() * (max - min) + min;
}

// The host's part: levels, input and frames.
public static class PlayerLoop {
	public static Dictionary<string, Action> levels = new();
	public static HashSet<KeyCode> keys = new();
	public static Vector3? touch;
	public static bool running;
	public static string pendingLevel;
	public static List<GameObject> objects = new();
	public static List<string> drawn = new();

	public static void Load(string name)
	{
		(pendingLevel, Application.loadedLevelName) = (null, name);
		objects.Clear();
		levels[name]();
	}

	static GameObject[] Active() => objects.Where(o => o.active).ToArray();
	static bool Within(Vector3 p, Vector3 q, float width, float height) => Math.Abs(p.x - q.x) < width && Math.Abs(p.y - q.y) < height;

	public static string Frame()
	{
		drawn.Clear();
		foreach (var o in Active())
		{
			if (!o.started)
			{
				o.started = true;
				o.Send("Main");
				o.Send("Start");
			}
			o.Send("Update");
			o.invokes.ForEach(invoke => invoke());
		}
		// Sent on every frame of overlap, not only on first contact as in Unity.
		var colliders = Active().Where(o => o.components.Any(c => c is BoxCollider2D));
		foreach (var a in colliders)
			foreach (var b in colliders)
				if (a != b && Within(a.transform.position, b.transform.position, 1, 1))
					a.Send("OnCollisionEnter2D", new Collision2D(b));
		foreach (var o in Active())
		{
			bool seen = Within(o.transform.position, default, 2.8f, 5);
			if (o.visible && !seen)
				o.Send("OnBecameInvisible");
			if (o.visible = seen)
				drawn.Add(FormattableString.Invariant($"{o.name}({o.transform.position.x:0.0},{o.transform.position.y:0.0})")
					+ (o.transform.GetComponent(typeof(TextMesh)) is TextMesh mesh ? " " + mesh.text : ""));
		}
		Active().ToList().ForEach(o => o.Send("OnGUI"));
		if (pendingLevel != null)
			Load(pendingLevel);
		return string.Join(" | ", drawn);
	}
}
