// The start: plays the Unity engine's part for the scripts in src/, on the stand-in in stubs/UnityEngine.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// Scene objects kept so that Main can print them; LoadLevel sets them only for a level other than
/// 0.
/// </summary>
public class Program {
	static GameObject player, impulseBox;
	static RandomDoor door;

	public static void Main() {
		// Application.LoadLevel clears Engine.objects and then calls this delegate, so it must be
		// set before the first load.
		Application.levelLoader = LoadLevel;
		Application.LoadLevel(0);
		string line;
		while (Application.isPlaying && (line = Console.ReadLine()) != null) {
			// Each line is a frame count, then held buttons and name=value axes, with underscores
			// read as spaces: "30 Forward Mouse_X=2" runs 30 frames holding Forward with axis
			// Mouse X at 2.
			string[] words = line.Split(' ').Select(word => word.Replace('_', ' ')).ToArray();
			Input.buttons = new HashSet<string>(words.Skip(1).Where(word => !word.Contains('=')));
			Input.axes = words.Skip(1).Where(word => word.Contains('=')).ToDictionary(word => word.Split('=')[0], word => float.Parse(word.Split('=')[1]));
			// Stops early once Application.Quit clears isPlaying.
			for (int frame = int.Parse(words[0]); frame > 0 && Application.isPlaying; frame--) Engine.Frame();
			Console.WriteLine(LevelManager.Instance == null ? "start screen" : string.Format("spawnpoint {0} player {1} facing {2:0} box {3} doors {4} {5} gravity {6}",
				LevelManager.Instance.Spawnpoint, player.transform.position, player.transform.rotation.eulerAngles.y, impulseBox.transform.position,
				door.door1.transform.localEulerAngles.y, door.door2.transform.localEulerAngles.y, GravityManager.Gravity));
		}
	}

	public static void LoadLevel(int level) {
		if (level == 0) {
			new GameObject().AddComponent<AnimLoad>().Timer = 1;
			return;
		}
		// The floor spans x -10..10 and z -5..25 with its top at y 0; layer 8 is the one that the
		// player's OnGroundLayers mask below selects.
		Box(new Vector3(0, -0.5f, 10), new Vector3(20, 1, 30)).layer = 8;
		Box(new Vector3(0, 0.5f, 5), new Vector3(1, 1, 1)).AddComponent<Button>();
		Box(new Vector3(0, -0.5f, 27.5f), new Vector3(4, 1, 5)).AddComponent<FakePlatform>();
		impulseBox = Box(new Vector3(5, 0.5f, 2), new Vector3(1, 1, 1));
		impulseBox.AddComponent<Rigidbody>();
		impulseBox.AddComponent<ObjectImpulseProvider>();
		door = new GameObject().AddComponent<RandomDoor>();
		door.door1 = new GameObject();
		door.door2 = new GameObject();
		new GameObject().AddComponent<GravityManagerComponent>();

		// Placed at the origin inside the floor, the 2-high player is lifted on its first physics
		// step to y = -0.5 + (1 + 2) / 2 = 1.
		player = Box(new Vector3(), new Vector3(1, 2, 1));
		player.tag = "Player";
		player.AddComponent<Rigidbody>();
		PlayerCharacterComponent character = player.AddComponent<PlayerCharacterComponent>();
		character.CameraObject = new GameObject();
		character.OnGroundLayers.value = 1 << 8;

		LevelManager levelManager = new GameObject().AddComponent<LevelManager>();
		// Each spawnpoint is an empty object one unit above the floor's top.
		levelManager.spawnpoints = new[] { new Vector3(0, 1, 0), new Vector3(0, 1, 20), new Vector3(-5, 1, 20) }
			.Select(position => At(position).transform).ToArray();
		levelManager.player = player;
	}

	static GameObject At(Vector3 position) {
		GameObject gameObject = new GameObject();
		gameObject.transform.position = position;
		return gameObject;
	}

	static GameObject Box(Vector3 position, Vector3 size) {
		GameObject box = At(position);
		box.AddComponent<BoxCollider>().size = size;
		return box;
	}
}
