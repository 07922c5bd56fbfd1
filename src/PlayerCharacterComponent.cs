/*
 * Moves a rigidbody character from keyboard input and turns it and its camera from the mouse,
 * after a ground check each frame. The static instance lets other components find the player, and
 * Stun blocks input through the shared control timer.
 */
using UnityEngine;

public class PlayerCharacterComponent : MonoBehaviour
{
    private static PlayerCharacterComponent _instance;

    public GameObject CameraObject;
    public Vector3 JumpVelocity = new Vector3(0.0f, 9.81f, 0.0f);
    public Vector3 CameraOffset = new Vector3(0.0f, 1.8f, 0.0f);
    public float MouseSensitivity = 0.005f;
    public float AirControl = 0.5f;
    public LayerMask OnGroundLayers = new LayerMask();
    /// <summary>
    /// Input is read only while this exceeds 2.0; starting at 1.0, control begins after about one
    /// second.
    /// </summary>
    float _controlTime = 1.0f;

    bool _onGround;
    float _onGroundTime;

    public static PlayerCharacterComponent Instance
    {
        get { return _instance; }
    }

	// Use this for initialization
	void Start () {
        _instance = this;
	}
	
	// Update is called once per frame
	void Update ()
	{
	    // The ground probe is a 0.5-radius sphere 1.35 below the pivot, tested against
	    // OnGroundLayers only.
	    _onGround = Physics.CheckSphere(transform.position - new Vector3(0, 1.35f, 0), 0.5f, OnGroundLayers.value);
	    if (!_onGround)
	        _onGroundTime = 0.0f;
        else
            _onGroundTime += Time.deltaTime;
        UpdateInput();
		UpdateCamera();
	}

	void UpdateInput()
	{
	    _controlTime += Time.deltaTime;
	    if (_controlTime > 2.0f)
	    {
	        Rigidbody rigidbody = GetComponent<Rigidbody>();
            if (Input.GetButtonDown("Jump") && _onGround)
            {
                _onGroundTime = 0.0f;
                _onGround = false;
                if (rigidbody != null)
                    rigidbody.velocity += JumpVelocity;
            }

            float control = 1.0f;
            // For the first 0.1 s on ground, control falls linearly from 1 toward 0, e.g. 0.05 s
            // gives 0.5; from 0.1 s on it is 1 again.
            if (0.1f > _onGroundTime)
                control = (0.1f - _onGroundTime)/0.1f;

            Vector3 movement = new Vector3(0, 0, 0);
            if (Input.GetButton("Forward") && !Input.GetButton("Backward"))
                movement.z = 1.0f;
            else if (Input.GetButton("Backward") && !Input.GetButton("Forward"))
                movement.z = -1.0f;
            if (Input.GetButton("Right") && !Input.GetButton("Left"))
                movement.x = 1.0f;
            else if (Input.GetButton("Left") && !Input.GetButton("Right"))
                movement.x = -1.0f;
            movement *= 10.0f;
	        // Horizontal velocity is replaced outright, keeping only the vertical part, so
	        // movement has no acceleration.
	        if (rigidbody != null && _onGround && movement.magnitude > 0.2f)
	            rigidbody.velocity = Vector3.Scale(rigidbody.velocity, new Vector3(0, 1, 0))
	                                 + transform.forward*movement.z*control + transform.right*movement.x*control;
	        else if (rigidbody != null && !_onGround && movement.magnitude > 0.2f)
	        {
	            // The air case uses the same override at AirControl times the speed; with the
	            // default 0.5, 10 becomes 5.
	            movement *= AirControl;
                rigidbody.velocity = Vector3.Scale(rigidbody.velocity, new Vector3(0, 1, 0))
                                     + transform.forward*movement.z*control + transform.right*movement.x*control;
	        }
	    }
	}

    void UpdateCamera()
    {
        if (CameraObject == null)
            return;

        CameraObject.transform.position = transform.position + transform.forward*CameraOffset.z +
                                          transform.up*CameraOffset.y;
        Vector3 euler;
        euler = transform.rotation.eulerAngles + new Vector3(-Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"), 0)*MouseSensitivity;
		// Mouse X is added to pitch and then discarded here, so only Mouse Y, applied to yaw,
		// turns the view.
		if (euler.x != 0)
		{
			euler.x = 0;
		}
		

        CameraObject.transform.rotation = Quaternion.Euler(euler);
        // The body copies only the camera's yaw, keeping the character upright.
        transform.rotation = Quaternion.Euler(Vector3.Scale(CameraObject.transform.rotation.eulerAngles, new Vector3(0, 1, 0)));
    }

    public void Stun()
    {
        // Setting 1.2 blocks input until the timer passes 2.0 again, about 0.8 seconds.
        _controlTime = 1.2f;
    }
}
