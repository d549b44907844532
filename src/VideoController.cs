using UnityEngine;

/// <summary>
/// Sits on the title screen's "Video" object. OnLoop is the hook to call each time the video
/// reaches its loop point; there is no video player here, so nothing calls it.
/// </summary>
public class VideoController : MonoBehaviour
{
    public System.Action OnLoop;
}
