/// <summary>
/// Contract for a loading transition that is started with a graphic and direction and then
/// continued, raising separate events when its positive and negative phases finish.
/// </summary>
public interface ILoadingAnimation
{
    event PositiveTransitionDone onPositiveTransitionDone;
    event NegativeTransitionDone onNegativeTransitionDone;

    void TriggerPositiveTransitionDoneEvent();
    void TriggerNegativeTransitionDoneEvent();

    void StartInterfaceTransition(string graphicForLoad, LoadingDirection direction);
    void ContinueInterfaceTransition();
}
