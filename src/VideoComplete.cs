/// <summary>
/// Handler for IVideo.onVideoComplete, raised through TriggerVideoCompleteEvent with no arguments.
/// </summary>
public delegate void VideoComplete();
