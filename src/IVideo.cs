/// <summary>
/// onVideoComplete is raised through TriggerVideoCompleteEvent. ShowVideo and DestroyVideo take no
/// arguments.
/// </summary>
public interface IVideo
{
    event VideoComplete onVideoComplete;
    void TriggerVideoCompleteEvent();

    void ShowVideo();
    void DestroyVideo();
}
