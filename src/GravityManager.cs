/*
 * Keeps a shared gravity direction that wanders toward a new random target every 0.75 seconds,
 * driven by calling Update once per frame. Gravity eases toward that target, while Rotation
 * returns the latest random target rotation directly.
 */
using UnityEngine;

public static class GravityManager
{
    private static Vector3 _gravityDirection = new Vector3();
    private static Vector3 _anomalyDirection;
    private static Quaternion _shakeRotation;
    private static Quaternion _anomalyRotation;
    /// <summary>
    /// Starts at the threshold, so the first Update with positive deltaTime picks a target at once.
    /// </summary>
    private static float _anomalyTime = 0.75f;

    public static Vector3 Gravity
    {
        get { return _gravityDirection; }
    }

    public static Quaternion Rotation
    {
        get { return _shakeRotation; }
    }

    public static Vector3 Interpolate(Vector3 a, Vector3 b, float f)
    {
        return a + (b - a)*f;
    }

    public static void Update()
    {
        _anomalyTime += Time.deltaTime;
        if (_anomalyTime > 0.75f)
        {
            Random.seed = Random.seed + 1;
            _anomalyDirection = Random.insideUnitSphere;
            _anomalyTime -= 0.75f;
            _shakeRotation = Random.rotation;
        }
        // Closes deltaTime's share of the remaining gap each frame, about 1.6% at 60 fps.
        _gravityDirection = Interpolate(_gravityDirection, _anomalyDirection, Time.deltaTime);
        _anomalyRotation = Quaternion.Slerp(_anomalyRotation, _shakeRotation, Time.deltaTime);
        Vector3 euler = _anomalyRotation.eulerAngles;
        euler.x = Mathf.LerpAngle(euler.x, 0.0f, 0.9f);
        euler.y = Mathf.LerpAngle(euler.y, 0.0f, 0.9f);
        euler.z = Mathf.LerpAngle(euler.z, 0.0f, 0.9f);
        _anomalyRotation = Quaternion.Euler(euler);
    }
}
