using UnityEngine;

/// <summary>
/// The camera shake; the camera is not panned while it shakes.
/// </summary>
public class VibrateCamera : MonoBehaviour
{
    public bool isVibrate;
}
