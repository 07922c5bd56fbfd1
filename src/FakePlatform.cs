/*
 * Destroys its own game object when a Player-tagged object collides.
 */
using UnityEngine;

public class FakePlatform : MonoBehaviour {
	void OnCollisionEnter(Collision collision)
	{
		if (collision.gameObject.tag == "Player"){
			Object.Destroy(gameObject);
		}
	}
}
