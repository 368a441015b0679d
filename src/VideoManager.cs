using UnityEngine;

/// <summary>
/// Shows a "Skip Video" button over the intro; pressing it counts as the end of the video.
/// </summary>
public class VideoManager : MonoBehaviour, IVideo
{
    bool showVideo;

    public event VideoComplete onVideoComplete;

    public void TriggerVideoCompleteEvent()
    {
        if (onVideoComplete != null)
            onVideoComplete.Invoke();
    }

    public void ShowVideo()
    {
        DebugMessages.Write("Video shown");
        showVideo = true;
    }

    void OnGUI()
    {
        // Same place and size as the logo's button: the bottom-left corner, a quarter of the
        // width and a tenth of the height.
        if (showVideo && GUI.Button(new Rect(0f, Screen.height - Screen.height / 10, Screen.width / 4, Screen.height / 10), "Skip Video"))
        {
            showVideo = false;
            TriggerVideoCompleteEvent();
        }
    }

    public void DestroyVideo()
    {
        // Removes this component only; the GameObject stays.
        Destroy(this);
    }
}
