using UnityEngine;

/// <summary>
/// Counts Timer down in seconds and loads scene index 1 once it drops below zero.
/// </summary>
public class AnimLoad : MonoBehaviour {
	public float Timer;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		Timer-=Time.deltaTime;
		if(Timer < 0){
			Application.LoadLevel(1);
		}
	}
}
