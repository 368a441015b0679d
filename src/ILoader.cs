/*
 * Contract for loading interface screens, whole scenes, or a screen inside a new scene, each with
 * an autotransition flag, a LoadingDirection and a graphic name. It also loads popups over a given
 * interface. Events report the transition's midpoint, which screen finished loading, and which
 * parent a closed popup belonged to.
 */
using UnityEngine;

public interface ILoader
{
    event MiddleTransitionReached onMiddleTransitionReached;
    event InterfaceWasLoaded onInterfaceWasLoaded;
    event PopupWasClosed onPopupWasClosed;

    void TriggerMiddleTransitionReachedEvent();
    void TriggerInterfaceWasLoadedEvent(ScreenNames screen);
    void TriggerPopupWasClosedEvent(GameObject parent);

    void LoadNewInterface(ScreenNames screen, GameObject _interfaceToDestroy, bool autotransition,
                          LoadingDirection direction, string graphicForLoad);

    void LoadNewScene(SceneNames scene, bool autoTransition, LoadingDirection direction, string graphicForLoad);

    void LoadInterfaceInNewScene(SceneNames scene, ScreenNames screen, bool autotransition, LoadingDirection direction,
                                 string graphicForLoad);

    void LoadPopup(PopupNames popUp, GameObject lastInterface);
}
