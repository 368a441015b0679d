/*
 * Base class for popups that slide in from above the canvas and back out again. Start plays an
 * appear sound and runs the Initialize coroutine, which waits for the game status, saved
 * properties and text manager, stretches the popup to the canvas size and starts the entry
 * animation. Clicks are wired only when EnablePopup runs, either as the tween's completion
 * callback or through Enable. ClosePopup plays the reverse animation. DestroyPopup then destroys
 * the object and passes the interface that opened the popup to the loader, so that interface can
 * take back control.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public abstract class GenericPopup : Interactable {
    IInput inputManager;
    protected ILoader loader;
    protected GameStatus gameStatus;
    protected SavedProperties savedProperties;
    protected IMultilanguage textManager;
    /// <summary>
    /// Object that opened this popup. SetLastInterf sets it, and it is handed to the loader on
    /// close; it stays null if never set.
    /// </summary>
    GameObject lastInterface;
    ITweenAnimation tween;
    RectTransform rectTransform;
    RectTransform canvas;
    /// <summary>
    /// Duration in seconds shared by every slide and fade, so the opening and closing animations
    /// stay in step.
    /// </summary>
    float timeForTween = 0.4f;

    public virtual void Start()
    {   
        GameManager.Instance.GetSoundManager().AddFxSound(GameManager.mainSoundHolder, "interfata/UI Animate Clean Beeps Appear (stereo)",false);   
        StartCoroutine(Initialize());
    }

    IEnumerator Initialize()
    {
        tween = GameManager.Instance.GetTweenAnimationManager();
        gameStatus = GameManager.Instance.GetGameStatus();
        savedProperties = gameStatus != null ? gameStatus.savedProperties : null;
        textManager = GameManager.Instance.GetTextmanager();
        rectTransform = transform as RectTransform;
        canvas = GameManager.Instance.GetCanvas().transform as RectTransform;
        // Scale is forced to 1 before sizing, so the popup ends up exactly the size of the canvas.
        rectTransform.localScale = new Vector3(1, 1, 1);

        // Each loop yields one frame per pass, even on the pass that finds the value, so every
        // value missing at first costs at least one frame.
        while (gameStatus == null)
        {
            gameStatus = GameManager.Instance.GetGameStatus();
            yield return null;
        }

        while (savedProperties == null)
        {
            savedProperties = gameStatus.savedProperties;
            yield return null;
        }

        while (textManager == null)
        {
            textManager = GameManager.Instance.GetTextmanager();
            yield return null;
        }

        // Both steps read the canvas rect. The popup starts one canvas height above the centre,
        // with the canvas's width and height.
        SetPositionOfPopup();
        SetSize(new Vector2(canvas.rect.width,canvas.rect.height));

        if(transform.FindChild("Vignette"))
        {
            GameObject vignette = transform.FindChild("Vignette").gameObject;
            vignette.GetComponent<Image>().canvasRenderer.SetAlpha(0.0f);       
            vignette.GetComponent<Image>().CrossFadeAlpha(1.0f, timeForTween, true);
            GetComponent<Image>().canvasRenderer.SetAlpha(0.0f);
            GetComponent<Image>().CrossFadeAlpha(1.0f, timeForTween, true);
            rectTransform.localPosition = new Vector3(0, 0, 0);

            // The inner panel is taken as the child at index 1, so the order of children in the
            // hierarchy matters.
            GameObject innerPannel = transform.GetChild(1).gameObject;
            innerPannel.GetComponent<RectTransform>().localPosition = new Vector3(0, canvas.rect.height, 0);

            // The vignette and background fade in while only the inner panel slides down to the
            // origin, all over the same duration. EnablePopup is given as the completion callback.
            tween.MakeTween(MoveTween.MoveTo, innerPannel, 0, 0, 0, timeForTween, iTween.EaseType.easeOutCubic, true, "EnablePopup", this.gameObject); 
        }
        else
        {
            // Without a vignette, the whole popup slides from its raised position down to the
            // origin.
            tween.MakeTween(MoveTween.MoveTo, this.gameObject, 0, 0, 0, timeForTween, iTween.EaseType.easeOutCubic, true, "EnablePopup", this.gameObject);  
        }

        // inputManager is set only here, after the tween starts, and EnablePopup and DisablePopup
        // depend on it.
        inputManager = GameManager.Instance.GetInputManager();
        loader = GameManager.Instance.GetAssetLoader();
        inputManager.SetCamera(CameraManager.loadingCanvas);
    }

    /// <summary>
    /// set the size od the popup based  pivot point
    /// </summary>
    void SetSize(Vector2 newSize)
    {
        // The popup grows around its pivot. With pivot (0.5, 0.5), going from 800x600 to 1024x768
        // gives delta (224, 168), so each offset moves out by (112, 84). With pivot (0, 0), only
        // offsetMax moves.
        Vector2 oldSize = rectTransform.rect.size;
        Vector2 deltaSize = newSize - oldSize;
        rectTransform.offsetMin = rectTransform.offsetMin - new Vector2(deltaSize.x * rectTransform.pivot.x, deltaSize.y * rectTransform.pivot.y);
        rectTransform.offsetMax = rectTransform.offsetMax + new Vector2(deltaSize.x * (1f - rectTransform.pivot.x), deltaSize.y * (1f - rectTransform.pivot.y));
    }

    /// <summary>
    /// move the popup above the canvas by its height for togle animation
    /// </summary>
    public virtual void SetPositionOfPopup()
    {
        rectTransform.localPosition = new Vector3(0, canvas.rect.height, 0);
    }

    /// <summary>
    /// set the pivot point of the popup based on where from it must grow
    /// </summary>
    void UpdatePivot(Vector2 newPos)
    {
        rectTransform.pivot = newPos;  
    }

    /// <summary>
    /// took the gameobject from controller who load the popup
    /// and keep it in order to be able to give back the baton after close
    /// </summary>
    public void SetLastInterf(GameObject _parent)   
    {
        lastInterface = _parent;
    }

#region Enable Disable Popup
    /// <summary>
    /// public used for scripts to be able to stop the popup not to respond for click
    /// </summary>
    public override void Enable()
    {
        EnablePopup();
    }
    /// <summary>
    /// Runs as the entry tween's callback or through Enable, which makes the popup respond to
    /// clicks only after it has arrived.
    /// </summary>
    public virtual void EnablePopup()
    {
        inputManager.onButtonDown += PerformClickActions;
        transform.GetComponent<CanvasGroup>().interactable = true;
    }

    public override void Disable()
    {
        DisablePopup();
    }
    public virtual void DisablePopup()
    {
        inputManager.onButtonDown -= PerformClickActions;
        transform.GetComponent<CanvasGroup>().interactable = false;
    }

    /// <summary>
    /// Unsubscribes on destruction so the input manager stops calling into a destroyed popup.
    /// </summary>
    void OnDestroy()
    {
        DisablePopup();
    }

    public virtual void PerformClickActions(GameObject button)
    {
        Debug.Log(button.name);
    }

    /// <summary>
    /// used to close the popup externaly
    /// move the popup back above the canvas and destroy it after
    /// </summary>
    public virtual void ClosePopup()    //public used in button
    {
        // Closing mirrors opening. Without a vignette the whole popup slides up one canvas height.
        // With one, the overlays fade to zero and only the inner panel slides up.
        if(!transform.FindChild("Vignette"))
        {
            tween.MakeTween(MoveTween.MoveTo, rectTransform.gameObject, 0, canvas.rect.height, 0, timeForTween, iTween.EaseType.easeInCubic, true, "DestroyPopup", this.gameObject);
        }
        else
        {
            GameObject vignette = transform.FindChild("Vignette").gameObject;
            vignette.GetComponent<Image>().CrossFadeAlpha(0.0f, timeForTween, false);
            GetComponent<Image>().CrossFadeAlpha(0.0f, timeForTween, false);

            GameObject innerPannel = transform.GetChild(1).gameObject;

            tween.MakeTween(MoveTween.MoveTo, innerPannel, 0, canvas.rect.height, 0, timeForTween, iTween.EaseType.easeInCubic, true, "DestroyPopup", this.gameObject); 
        }
    }

    void DestroyPopup()
    {
        Destroy(this.gameObject);
        // Unity destroys the object at the end of the frame, so the event is raised while it still
        // exists. The loader receives the stored opener so it can re-enable that interface.
        loader.TriggerPopupWasClosedEvent(lastInterface);
    }

#endregion
}
