/*
 * Picks one of two door layouts at start and reapplies it every frame: Random.Range(1,10) yields 1
 * to 9, so 1 to 5 turns door2 to -90 yaw, and 6 to 9 turns door1.
 */
using UnityEngine;

public class RandomDoor : MonoBehaviour {
	public GameObject door1;
	public GameObject door2;
	public int switcher;
	bool open;

	// Use this for initialization
	void Start () {
		switcher = Random.Range(1,10);

	}
	
	// Update is called once per frame
	void Update () {
	if(switcher <= 5){
			open = false;
		}
		else{
			open = true;
		}

		if(open == true){
			door1.transform.localEulerAngles = new Vector3(0,-90,0);
			door2.transform.localEulerAngles = new Vector3(0,0,0);
		}
		else
		{
			door1.transform.localEulerAngles = new Vector3(0,0,0);
			door2.transform.localEulerAngles = new Vector3(0,-90,0);
		}
	}
}
