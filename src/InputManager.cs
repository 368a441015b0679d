/*
 * Turns raw input into button and touch events. Each frame, Escape raises a button-down carrying
 * this object. Once a camera is set, a ray from the first touch or the mouse is cast against
 * colliders on the Buttons layer, and the object hit is passed to the event matching the touch
 * phase or mouse state. The Trigger methods raise each event only when it has subscribers, and can
 * also be called directly.
 */
using UnityEngine;

public class InputManager : MonoBehaviour, IInput
{
    RaycastHit hit;
    Ray ray;
    Touch touch;
    public Camera activeCamera;

    public event ButtonDown onButtonDown;
    public event ButtonUp onButtonUp;
    public event ButtonHover onButtonHover;
    public event ScreenTouch onScreenTouch;
    public event ButtonPressed onButtonPressed;

    public void TriggerButtonPressedEvent(GameObject button)
    {
        if (onButtonPressed != null)
            onButtonPressed.Invoke(button);
    }

    public void TriggerButtonDownEvent(GameObject button)
    {
        if (onButtonDown != null)
            onButtonDown.Invoke(button);
    }

    public void TriggerButtonUpEvent(GameObject button)
    {
        if (onButtonUp != null)
            onButtonUp.Invoke(button);
    }

    public void TriggerButtonHoverEvent(GameObject button)
    {
        if (onButtonHover != null)
            onButtonHover.Invoke(button);
    }

    public void TriggerScreenTouchEvent(Vector2 position)
    {
        if (onScreenTouch != null)
            onScreenTouch.Invoke(position);
    }

    public void SetCamera(Camera currentCamera)
    {
        activeCamera = currentCamera;
    }

    public void SetCamera(Canvas currentCanvas)
    {
    }

    void Update()
    {
        // Checked before the camera test, so it works with no camera set. The sender is this
        // manager's own GameObject rather than a button.
        if (Input.GetKeyDown(KeyCode.Escape))
            TriggerButtonDownEvent(gameObject);

        if (!activeCamera)
            return;

        Debug.Log(gameObject);
        // Shifts the layer index into a bit mask, so the raycast only hits colliders on the
        // Buttons layer.
        int buttonsMask = 1 << LayerMask.NameToLayer("Buttons");

        if (GeneralFunctions.IsMobile())
        {
            if (Input.touchCount > 0)
            {
                // Only the first touch is read. A touch that begins raises a screen-touch event
                // even when it misses every button. On a button, Began gives down, Ended gives up,
                // any other phase gives pressed, and hover fires on every hit.
                touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Began)
                    TriggerScreenTouchEvent(touch.position);

                ray = activeCamera.ScreenPointToRay(Input.GetTouch(0).position);
                if (Physics.Raycast(ray, out hit, float.PositiveInfinity, buttonsMask))
                {
                    GameObject button = hit.collider.gameObject;
                    if (touch.phase == TouchPhase.Began)
                        TriggerButtonDownEvent(button);
                    if (touch.phase == TouchPhase.Ended)
                        TriggerButtonUpEvent(button);
                    if (touch.phase != TouchPhase.Began && touch.phase != TouchPhase.Ended)
                        TriggerButtonPressedEvent(button);
                    TriggerButtonHoverEvent(button);
                }
            }
        }
        else
        {
            ray = activeCamera.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray, out hit, float.PositiveInfinity, buttonsMask))
            {
                GameObject button = hit.collider.gameObject;
                // The three checks are independent, so on the frame a click starts both pressed
                // and down fire, because GetButton is already true.
                if (Input.GetButton("Fire1"))
                    TriggerButtonPressedEvent(button);
                if (Input.GetButtonDown("Fire1"))
                    TriggerButtonDownEvent(button);
                if (Input.GetButtonUp("Fire1"))
                    TriggerButtonUpEvent(button);
                TriggerButtonHoverEvent(button);
            }
        }
    }
}
