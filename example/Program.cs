// Does Unity's part for the prototype scene: the editor builds it, and the player plays one frame per input line.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	public static void Register ()
	{
		Application.scenes ["prototype"] = Build;
	}

	static void Build ()
	{
		new GameObject ("Ground");
		var player = new GameObject ("Player", typeof (Player));
		var text = new GameObject ("Text", typeof (Text));
		var system = new GameObject ("GameSystem", typeof (GameSystem));
		var input = new GameObject ("InputManager", typeof (InputManager));
		var enemies = new GameObject ("EnemyManager", typeof (EnemyManager));
		new GameObject ("Main Camera", typeof (Camera));
		var zangeki = Prefab ("Zangeki", typeof (Sakura), typeof (Collider2D));
		zangeki.tag = "Attack";
		var zyuu = Prefab ("Zyuu", typeof (Zyuu), typeof (Animation));
		// Counting starts the frame after a clone is made, so length 10 sends OnAnimationFinish
		// ten frames later.
		zyuu.GetComponent<Animation> ().length = 10;
		zyuu.GetComponent<Animation> ().message = "OnAnimationFinish";
		Set (system, "stage1Prefab", Prefab ("Stage1"));
		Set (system, "stage2Prefab", Prefab ("Stage2"));
		Set (system, "player", player.GetComponent<Player> ());
		Set (input, "linePrefab", Prefab ("Line", typeof (Line), typeof (SpriteRenderer)).GetComponent<Line> ());
		Set (input, "text", text.GetComponent<Text> ());
		Set (input, "zyuuPrefab", zyuu);
		Set (input, "zangekiPrefab", zangeki);
		Set (enemies, "enemyPrefab", Prefab ("Enemy", typeof (Enemy), typeof (Collider2D)).GetComponent<Enemy> ());
	}

	// A prefab is a GameObject outside the scene
	static GameObject Prefab (string name, params Type[] types)
	{
		var prefab = new GameObject (name, types);
		// Out of the scene, a prefab gets no Start or Update, and Find never returns it.
		GameObject.scene.Remove (prefab);
		return prefab;
	}

	// Sets a serialized field by name, as the inspector does
	static void Set (GameObject obj, string field, object value)
	{
		// Only the first MonoBehaviour's field is set; it must be a non-public instance field,
		// else GetField gives null and SetValue throws.
		var b = obj.GetComponent<MonoBehaviour> ();
		b.GetType ().GetField (field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue (b, value);
	}

	// One frame: "m X Y" mouse button 0 held at X Y, "t X Y" a finger at X Y, "restart" the restart button, "" nothing
	public static void Play (string line)
	{
		var words = line.Split (' ');
		// Other lines keep the last pointer position, and a touch takes it as its position.
		if (words.Length == 3)
			Input.mousePosition = new Vector3 (float.Parse (words [1]), float.Parse (words [2]));
		Input.mouseButton0 = words [0] == "m";
		Input.touches = words [0] == "t" ? new[] { new Touch { position = Input.mousePosition } } : new Touch[0];
		// The scene is rebuilt before the frame runs, so this frame already plays the fresh scene.
		if (line == "restart")
			GameObject.Find ("GameSystem").GetComponent<GameSystem> ().LoadScene ();
		Application.Frame ();
	}

	static void Main ()
	{
		Register ();
		Application.LoadLevel ("prototype");
		string line;
		while ((line = Console.ReadLine ()) != null)
			Play (line);
		foreach (var g in GameObject.scene)
			Console.WriteLine (g.name + " " + g.transform.localPosition + (g.GetComponent<Text> () is Text t ? " " + t.text : ""));
	}
}
