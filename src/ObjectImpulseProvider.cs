/*
 * Pushes its rigidbody each frame along the shared gravity direction by a random signed amount,
 * keeps facing the player, and stuns the player on contact.
 */
using UnityEngine;

public class ObjectImpulseProvider : MonoBehaviour
{

    public Vector3 ImpulseStrength = new Vector3(1.0f, 1.0f, 1.0f);

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	    Rigidbody rigidbody = GetComponent<Rigidbody>();
	    if (rigidbody != null)
	    {
	        Random.seed = Random.seed + 1;
	        Random.seed = Random.seed - 1;

	        Vector3 impulse = GravityManager.Gravity*Random.Range(-1.0f, 1.0f);
            // A weak roll is rerolled once; the second result is kept even if it is also small.
            if (impulse.magnitude < 0.3f)
            {
                Random.seed = Random.seed + 1;
                Random.seed = Random.seed - 1;
                impulse = GravityManager.Gravity * Random.Range(-1.0f, 1.0f);
            }
	        impulse *= 60.0f;
            // Undoes the 60x gain on y only, so horizontal pushes end up 60 times stronger than
            // vertical ones.
            impulse.y = impulse.y / 60.0f;
            rigidbody.velocity += Vector3.Scale(impulse, ImpulseStrength)*Time.deltaTime;
	        transform.LookAt(PlayerCharacterComponent.Instance.transform.position + new Vector3(0, 1, 0));
	    }
	}

    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            PlayerCharacterComponent player = collision.gameObject.GetComponent<PlayerCharacterComponent>();
            if(player != null)
                player.Stun();
        }
    }
}
