using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base class for screens. Its object needs a CanvasGroup, because enabling and disabling toggle
/// its interactable flag.
/// </summary>
public abstract class GenericInterfaceController : Interactable
{
    protected ILoader loader;
    protected SavedProperties savedProperties;
    protected GameStatus gameStatus;
    protected IMultilanguage co;
    IInput inputManager;
    bool allWasLoaded = false;
    protected bool viewIsEnabled = false;

    public virtual void Start()
    {
        StartCoroutine(InitializeGenericInterfaceController());
    }

    /// <summary>
    /// wait untill base system of tools is load then assign them to the controller
    /// </summary>
    public virtual IEnumerator InitializeGenericInterfaceController()
    {
        // Each service is tried once here. The loops below then wait one frame at a time, in this
        // order, for any service still missing.
        inputManager = GameManager.Instance.GetInputManager();  
        loader = GameManager.Instance.GetAssetLoader();
        gameStatus = GameManager.Instance.GetGameStatus();
        savedProperties = gameStatus != null ? gameStatus.savedProperties : null;
        co = GameManager.Instance.GetTextmanager();

        while (inputManager == null)
        {
            inputManager = GameManager.Instance.GetInputManager();

            if (inputManager == null)
            {
                yield return null;
            }
        }

        while (loader == null)
        {
            loader = GameManager.Instance.GetAssetLoader();

            if (loader == null)
            {
                yield return null;
            }
        }

        while (gameStatus == null)
        {
            gameStatus = GameManager.Instance.GetGameStatus();

            if (gameStatus == null)
            {
                yield return null;
            }
        }

        // savedProperties is read from gameStatus, so this loop must come after the gameStatus
        // loop.
        while (savedProperties == null)
        {
            savedProperties = gameStatus.savedProperties;

            if (savedProperties == null)
            {
                yield return null;
            }
        }

        while (co == null)
        {
            co = GameManager.Instance.GetTextmanager();

            if (co == null)
            {
                yield return null;
            }
        }

        // These subscriptions happen only once every service exists. EnableButtons uses
        // inputManager, so it must not run before this point.
        loader.onInterfaceWasLoaded += AllWasLoaded;
        loader.onPopupWasClosed += EnableInterface;
        // This screen becomes the loader's current interface. The controller that finishes
        // initializing last wins.
        AssetsLoaderManager.currentInterface = this;
    }
#region Enable Disable Interface
    
    /// <summary>
    /// used by last popup to activate back main interface
    /// </summary>
    public override void Enable()
    {
        EnableInterface(this.gameObject);
    }

    /// <summary>
    /// enable the buttons if the event is for this interface otherwithe pass it to the last
    /// this is used to go down and to destroy popup after
    /// </summary>
    void EnableInterface(GameObject lastInterface)
    {
        // A closing popup reports the object that opened it. If that object is this screen, its
        // buttons are enabled. Otherwise the call is passed to that object's Interactable, which
        // walks control back down the chain.
        if (lastInterface == this.gameObject)
        {
            EnableButtons();
        }
        else
        {
            lastInterface.GetComponent<Interactable>().Enable();
        }
    }

    /// <summary>
    /// for external script to be possible to stop the interface at dalay
    /// </summary>
    public void DisableInterface()
    {
        DisableButtons();
    }

    /// <summary>
    /// make the buttons responsive. call in loader when the interface is loaded
    /// </summary>
    void AllWasLoaded(ScreenNames currentScreen)
    {
        // Unsubscribing here means only the first load event enables the buttons.
        loader.onInterfaceWasLoaded -= AllWasLoaded;
        EnableButtons();
    } 

    /// <summary>
    /// if we need to disable difernet the could be internally overwrited
    /// </summary>
    public virtual void EnableButtons()
    {
        // The viewIsEnabled flag keeps PerformClickActions subscribed at most once, so repeated
        // enables never run click actions twice.
        if (!viewIsEnabled)
        {
            transform.GetComponent<CanvasGroup>().interactable = true;
            inputManager.onButtonDown += PerformClickActions;
            viewIsEnabled = true;
        }   
    }

    public override void Disable()
    {
        DisableButtons();
    }

    public virtual void DisableButtons()
    {
        if (viewIsEnabled)
        {
            inputManager.onButtonDown -= PerformClickActions;
            transform.GetComponent<CanvasGroup>().interactable = false;
            viewIsEnabled = false;
        }
    }

    public virtual void OnDestroy()
    {
        // A null loader means initialization never reached the subscriptions, so there is nothing
        // to undo.
        if (loader == null)
        {
            return;
        }
        loader.onInterfaceWasLoaded -= AllWasLoaded;
        loader.onPopupWasClosed -= EnableInterface;
        DisableInterface();
    }

    /// <summary>
    /// executed every time a button is clicked on screen. It activate buttons
    /// </summary>
    public virtual void PerformClickActions(GameObject button)
    {
        Debug.Log(button.name);
    }
#endregion


    #region Loader
    public virtual void LoadNewInterface(ScreenNames screen, GameObject interfaceToDestroy, bool autotransition, LoadingDirection direction, string graphicForLoad)
    {
        loader.LoadNewInterface(screen, interfaceToDestroy, autotransition, direction,graphicForLoad);
    }

    public virtual void LoadNewScene(SceneNames scene, bool autotransition, LoadingDirection direction, string graphicForLoad)
    {
        loader.LoadNewScene(scene,  autotransition, direction, graphicForLoad);
    }

    public virtual void LoadInterfaceInNewScene(SceneNames scene, ScreenNames screen,  bool autotransition, LoadingDirection direction, string graphicForLoad)
    {
        loader.LoadInterfaceInNewScene(scene, screen, autotransition, direction, graphicForLoad);
    }

    public virtual void LoadPopup(PopupNames popUp)
    {
        // Buttons stay off while the popup is open. They come back through onPopupWasClosed, which
        // passes this object as the last interface.
        DisableButtons(); //the send parent can be interface or popup
        loader.LoadPopup(popUp, this.gameObject);
    }

    public virtual void Initialize(GameObject parent)
    {

    }
    #endregion
}
