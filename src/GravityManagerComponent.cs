using UnityEngine;

public class GravityManagerComponent : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    
    }
    
    // Update is called once per frame
    void Update()
    {
	// Each active instance advances the static gravity state once more per frame.
	GravityManager.Update();
	Screen.lockCursor = true;
    }
}
