/*
 * Singleton that moves the player through spawn transforms in order, returns falls to the current
 * one, and quits after the last.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {

	private static LevelManager _instance;
	public Transform[] spawnpoints;
	public GameObject[] redButtons;
	public GameObject player;
	private Vector3 spawnposition;
	private int spawnpoint;
	public int Spawnpoint
	{
		get {return spawnpoint;}
		set{spawnpoint = value;}
	}

	public static LevelManager Instance
	{
		get{return _instance;}
	}

	public void NextSpawn(){
		int old = spawnpoint;
		spawnpoint += 1;

		if (spawnpoint > spawnpoints.Length) { spawnpoint = spawnpoints.Length;}

		// Uses the pre-increment index: Start's call places the player at spawnpoints[0], leaving
		// spawnpoint at 1.
		player.transform.position = spawnpoints[old].transform.position;
	}

	public void ResetSpawn(){
		player.transform.position = spawnpoints[spawnpoint-1].transform.position;
	}

	// Use this for initialization
	void Start () {
		//assign the instance
		_instance = this;
		NextSpawn();

		Screen.showCursor = false;
	}
	
	// Update is called once per frame
	void Update () {
	   // Below y = -3, back to the most recently used spawn.
	   if(player.transform.position.y < -3){
			ResetSpawn();
		}

		if (spawnpoint == spawnpoints.Length) 
		{
			Application.Quit();
		}
	}
}
