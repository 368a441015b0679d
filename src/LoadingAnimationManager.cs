/*
 * Slides a loading graphic across the loading canvas in two halves. LoadPrefab, or
 * StartInterfaceTransition, creates the graphic off-screen on the side given by the direction,
 * tweens it inward, and then raises the positive event. A later call to
 * ContinueInterfaceTransition waits 0.1 s, tweens the graphic out the far side, plays a sound,
 * raises the negative event and destroys it. The direction and graphic are kept in fields between
 * the two calls, so one transition should finish before the next begins.
 */
using UnityEngine;

public class LoadingAnimationManager : MonoBehaviour, ILoadingAnimation
{
    ITweenAnimation tween;
    GameObject loadingPrefab;
    LoadingDirection dir;
    float textureDimensionX;
    float textureDimensionY;
    /// <summary>
    /// Duration in seconds of each half, in and out.
    /// </summary>
    float timeForTween = 0.4f;
    iTween.EaseType easeAppearing = iTween.EaseType.easeOutCubic;
    iTween.EaseType easeDisappearing = iTween.EaseType.easeInCubic;

    public event PositiveTransitionDone onPositiveTransitionDone;
    public event NegativeTransitionDone onNegativeTransitionDone;

    public void TriggerPositiveTransitionDoneEvent()
    {
        if (onPositiveTransitionDone != null)
            onPositiveTransitionDone.Invoke();
    }

    public void TriggerNegativeTransitionDoneEvent()
    {
        if (onNegativeTransitionDone != null)
            onNegativeTransitionDone.Invoke();
    }

    public void LoadPrefab(string graphicForLoad, LoadingDirection direction)
    {
        // Default defers to GameManager.defaultDirection.
        if (direction == LoadingDirection.Default)
            dir = GameManager.Instance.defaultDirection;
        else
            dir = direction;

        tween = GameManager.Instance.GetTweenAnimationManager();
        loadingPrefab = Instantiate(Resources.Load("Loading/" + graphicForLoad)) as GameObject;

        RectTransform prefabTransform = loadingPrefab.GetComponent<RectTransform>();
        // Size comes from the main canvas's pixel rect. Half of each side is stored and used as
        // the inward tween target.
        Rect canvasRect = GameManager.Instance.GetCanvas().pixelRect;
        prefabTransform.SetParent(CameraManager.loadingCanvas.transform, false);
        // A temporary start point above the screen. The switch below replaces it for the four
        // named directions.
        prefabTransform.localPosition = new Vector3(0f, canvasRect.height * 1.5f, 0f);

        textureDimensionX = canvasRect.width * 0.5f;
        textureDimensionY = canvasRect.height * 0.5f;

        GameManager.Instance.GetSoundManager().AddFxSound(GameManager.mainSoundHolder, "interfata/WHOOSH Deep (stereo)", false);

        // For a 1920x1080 canvas the halves are 960 and 540. TopToBottom then starts at local (0,
        // 1080), BottomToTop at (0, -1080), LeftToRight at (-1920, 0) and RightToLeft at (1920,
        // 0).
        switch (dir)
        {
            case LoadingDirection.BottomToTop:
                prefabTransform.localPosition = new Vector3(0f, -textureDimensionY * 2f, 0f);
                break;
            case LoadingDirection.TopToBottom:
                prefabTransform.localPosition = new Vector3(0f, textureDimensionY * 2f, 0f);
                break;
            case LoadingDirection.LeftToRight:
                prefabTransform.localPosition = new Vector3(-textureDimensionX * 2f, 0f, 0f);
                break;
            case LoadingDirection.RightToLeft:
                prefabTransform.localPosition = new Vector3(textureDimensionX * 2f, 0f, 0f);
                break;
        }

        // For that canvas the target is (960, 540). When the tween completes it calls
        // MakePositiveTransition on this object by name.
        tween.MakeTween(MoveTween.MoveTo, loadingPrefab, textureDimensionX, textureDimensionY, 0f, timeForTween, easeAppearing, false, "MakePositiveTransition", gameObject, 0f, string.Empty);
    }

    public void StartInterfaceTransition(string graphicForLoad, LoadingDirection direction)
    {
        LoadPrefab(graphicForLoad, direction);
    }

    void GetFinalPositionTween()
    {
        // Returns if no graphic exists, for example when none was created or it has already been
        // destroyed.
        if (!loadingPrefab)
            return;

        // The exit target is one full canvas size past the inward target in the travel direction.
        // For 1920x1080, TopToBottom goes to (960, -540), BottomToTop to (960, 1620), LeftToRight
        // to (2880, 540) and RightToLeft to (-960, 540).
        switch (dir)
        {
            case LoadingDirection.BottomToTop:
                tween.MakeTween(MoveTween.MoveTo, loadingPrefab, textureDimensionX, textureDimensionY * 3f, 0f, timeForTween, easeDisappearing, false, "MakeNegativeTransition", gameObject, 0f, string.Empty);
                break;
            case LoadingDirection.TopToBottom:
                tween.MakeTween(MoveTween.MoveTo, loadingPrefab, textureDimensionX, -textureDimensionY, 0f, timeForTween, easeDisappearing, false, "MakeNegativeTransition", gameObject, 0f, string.Empty);
                break;
            case LoadingDirection.LeftToRight:
                tween.MakeTween(MoveTween.MoveTo, loadingPrefab, textureDimensionX * 3f, textureDimensionY, 0f, timeForTween, easeDisappearing, false, "MakeNegativeTransition", gameObject, 0f, string.Empty);
                break;
            case LoadingDirection.RightToLeft:
                tween.MakeTween(MoveTween.MoveTo, loadingPrefab, -textureDimensionX, textureDimensionY, 0f, timeForTween, easeDisappearing, false, "MakeNegativeTransition", gameObject, 0f, string.Empty);
                break;
        }
    }

    public void ContinueInterfaceTransition()
    {
        Invoke("GetFinalPositionTween", 0.1f);
    }

    void MakePositiveTransition()
    {
        TriggerPositiveTransitionDoneEvent();
    }

    void MakeNegativeTransition()
    {
        // Listeners are told before the graphic is destroyed.
        GameManager.Instance.GetSoundManager().AddFxSound(GameManager.mainSoundHolder, "interfata/WHOOSH Deep (stereo)", false);
        TriggerNegativeTransitionDoneEvent();
        Destroy(loadingPrefab);
    }
}
