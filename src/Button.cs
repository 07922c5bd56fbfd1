using UnityEngine;

public class Button : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}

	void OnCollisionEnter(Collision collision)
	{
		// Only objects tagged "Player" advance the spawn sequence.
		if (collision.gameObject.tag == "Player")
		{
			LevelManager.Instance.NextSpawn();
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
