/*
 * Contract for an input source that raises button down, up, hover and pressed events with the
 * button's GameObject, and screen-touch events with a 2D position. Each event has a public trigger
 * method, and SetCamera accepts either a Camera or a Canvas.
 */
using UnityEngine;

public interface IInput
{
    event ButtonDown onButtonDown;
    event ButtonUp onButtonUp;
    event ButtonHover onButtonHover;
    event ButtonPressed onButtonPressed;
    event ScreenTouch onScreenTouch;

    void TriggerButtonDownEvent(GameObject button);
    void TriggerButtonUpEvent(GameObject button);
    void TriggerButtonHoverEvent(GameObject button);
    void TriggerButtonPressedEvent(GameObject button);
    void TriggerScreenTouchEvent(Vector2 position);

    void SetCamera(Camera currentCamera);
    void SetCamera(Canvas currentCanvas);
}
