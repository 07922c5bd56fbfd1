/*
 * Drives the level built by Program.LoadLevel through Engine.Frame and checks the scripts' effects
 * on the shared static state. Load points Application.levelLoader at Program.LoadLevel first,
 * since Application.LoadLevel calls it after clearing Engine.objects. Run holds buttons for a
 * number of frames and then clears the axes, and Find returns the first matching component in the
 * scene. Static values such as Application.isPlaying, Screen and Input outlive a test, so tests
 * set what they rely on.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// One class, so that the tests run one at a time: the scripts keep static instances.
public class JobTests {
	static Transform Player { get { return LevelManager.Instance.player.transform; } }

	static void Load(int level) {
		Application.levelLoader = Program.LoadLevel;
		Application.LoadLevel(level);
	}

	static void Run(int frames, params string[] buttons) {
		// Buttons stay held for every frame of the call, but Engine.Frame records them as held
		// before after the first frame, so GetButtonDown sees them only on that first frame.
		Input.buttons = new HashSet<string>(buttons);
		for (; frames > 0; frames--) Engine.Frame();
		// Axes set before a Run apply to all its frames and to no later ones.
		Input.axes.Clear();
	}

	static T Find<T>() { return Engine.objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null); }

	[Fact]
	public void StartScreenCountsDownToLevelOne() {
		Load(0);
		// Program gives AnimLoad a Timer of 1, and 60 frames of Time.deltaTime make one second,
		// which lies between the 50 and 62 frames checked here.
		Run(50);
		Assert.NotNull(Find<AnimLoad>());
		Run(12);
		Assert.Null(Find<AnimLoad>());
		Assert.NotNull(Find<LevelManager>());
	}

	[Fact]
	public void FirstFramePutsPlayerOnFirstSpawnAndHidesCursor() {
		Load(1);
		Screen.showCursor = true;
		Run(1);
		Assert.Equal(1, LevelManager.Instance.Spawnpoint);
		Assert.Equal(LevelManager.Instance.spawnpoints[0].position, Player.position);
		Assert.False(Screen.showCursor);
	}

	[Fact]
	public void WalkingIntoButtonReachesSecondSpawn() {
		Load(1);
		Run(90, "Forward");
		Assert.Equal(2, LevelManager.Instance.Spawnpoint);
		Assert.InRange(Player.position.z, 20, 21);
	}

	[Fact]
	public void FakePlatformDropsOnlyThePlayerWhoFallsBackToSpawn() {
		Load(1);
		FakePlatform platform = Find<FakePlatform>();
		// The impulse box goes to (1.5, 0.5, 29.5): offsets 1.5, 1 and 2 against half-size sums
		// 2.5, 1 and 3 leave no gap, so it touches the platform.
		Find<ObjectImpulseProvider>().transform.position = platform.transform.position + new Vector3(1.5f, 1, 2);
		Run(1);
		Assert.Contains(platform.gameObject, Engine.objects);
		LevelManager.Instance.NextSpawn();
		Run(100, "Forward");
		Assert.DoesNotContain(platform.gameObject, Engine.objects);
		Run(70);
		Assert.Equal(1, Player.position.y);
		Assert.InRange(Player.position.z, 20, 21);
	}

	[Fact]
	public void SpawnpointAtLengthQuits() {
		Load(1);
		Run(1);
		// Reset because an earlier test may have left isPlaying false.
		Application.isPlaying = true;
		LevelManager.Instance.Spawnpoint = LevelManager.Instance.spawnpoints.Length;
		Run(1);
		Assert.False(Application.isPlaying);
		LevelManager.Instance.Spawnpoint = 1;
		LevelManager.Instance.NextSpawn();
		LevelManager.Instance.NextSpawn();
		Player.position = new Vector3(0, -4, 0);
		Run(1);
		Assert.Equal(3, LevelManager.Instance.Spawnpoint);
		Assert.Equal(LevelManager.Instance.spawnpoints[2].position, Player.position);
	}

	[Fact]
	public void GravityDriftsAndCursorLocks() {
		Assert.Equal(new Vector3(0.75f, 0.25f, 0), GravityManager.Interpolate(new Vector3(1, 0, 0), new Vector3(0, 1, 0), 0.25f));
		Load(1);
		Screen.lockCursor = false;
		Vector3 gravity = GravityManager.Gravity;
		Run(1);
		Assert.NotEqual(gravity, GravityManager.Gravity);
		Assert.True(Screen.lockCursor);
	}

	[Fact]
	public void ImpulseBoxIsPushedFacesPlayerAndStunsOnTouch() {
		Load(1);
		Run(62);
		Transform box = Find<ObjectImpulseProvider>().transform;
		Vector3 toHead = Player.position + new Vector3(0, 1, 0) - box.position;
		Assert.NotEqual(5, box.position.x);
		Assert.InRange((box.forward * toHead.magnitude - toHead).magnitude, 0, 0.01f);
		box.position = Player.position;
		Run(45, "Forward");
		Assert.Equal(0, Player.position.z);
		Run(5, "Forward");
		Assert.NotEqual(0, Player.position.z);
	}

	[Fact]
	public void WalksAfterStartUpLockAndJumpsOnlyFromGround() {
		Load(1);
		Run(60, "Forward");
		Assert.Equal(0, Player.position.z);
		Run(10, "Forward");
		float z = Player.position.z;
		Run(1, "Forward");
		// One frame at 10 units a second is 10/60, about 0.167, compared to three decimal places.
		Assert.Equal(10f / 60, Player.position.z - z, 3);
		Run(1, "Jump");
		Run(20);
		float rising = Player.GetComponent<Rigidbody>().velocity.y;
		Run(1, "Jump");
		// Gravity takes 9.81/60, about 0.164, off the vertical speed each frame, so a drop in this
		// range shows that the mid-air Jump added nothing.
		Assert.InRange(rising - Player.GetComponent<Rigidbody>().velocity.y, 0.1f, 0.2f);
		Assert.InRange(Player.position.y, 3, 4);
	}

	[Fact]
	public void MouseYTurnsPlayerAndCameraFollows() {
		Load(1);
		Run(61);
		Input.axes["Mouse Y"] = 18000;
		Input.axes["Mouse X"] = 300;
		Run(1);
		Transform camera = Player.GetComponent<PlayerCharacterComponent>().CameraObject.transform;
		Assert.Equal(new Vector3(0, 90, 0), camera.rotation.eulerAngles);
		Assert.Equal(Player.position + new Vector3(0, 1.8f, 0), camera.position);
		Run(2, "Forward");
		// At yaw 90, Transform.forward is (1, 0, 0), so walking moves along +x.
		Assert.InRange(Player.position.x, 0.1f, 0.2f);
	}

	[Fact]
	public void DoorSwingsBySwitcher() {
		Load(1);
		Run(1);
		RandomDoor door = Find<RandomDoor>();
		Assert.InRange(door.switcher, 1, 9);
		door.switcher = 5;
		Run(1);
		Assert.Equal(270, door.door2.transform.localEulerAngles.y);
		door.switcher = 6;
		Run(1);
		Assert.Equal(new[] { 270f, 0 }, new[] { door.door1.transform.localEulerAngles.y, door.door2.transform.localEulerAngles.y });
	}
}
