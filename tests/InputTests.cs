/*
 * Checks how the input manager turns keys, mouse clicks, touches and UI button callbacks into
 * down, up, pressed and hover events, and how ChangeSpriteButtonStates reacts to hover. Record
 * subscribes to all four events of the manager and logs each one as its kind and the object's
 * name. A test can then compare the whole sequence, order included. Each Frame helper changes one
 * input and runs exactly one frame, so every change is read on a frame of its own.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class InputTests : EngineTest
{
    readonly List<string> events = new List<string>();

    IInput Record()
    {
        IInput input = GameManager.Instance.GetInputManager();
        input.onButtonDown += b => events.Add("down " + b.name);
        input.onButtonUp += b => events.Add("up " + b.name);
        input.onButtonPressed += b => events.Add("pressed " + b.name);
        input.onButtonHover += b => events.Add("hover " + b.name);
        return input;
    }

    void Frame(KeyCode key, bool down)
    {
        Input.SetKey(key, down);
        EngineHost.RunFrame();
    }

    void Frame(TouchPhase phase)
    {
        // One touch at the screen point the mouse uses as well, so touches and clicks aim at the
        // same collider.
        Input.SetTouches(new Touch { position = new Vector2(640f, 360f), phase = phase });
        EngineHost.RunFrame();
    }

    [Fact]
    public void BackKeyPressesTheHubAndClicksAndTouchesReachButtonsLayerColliders()
    {
        StartGame();
        IInput input = Record();
        // The target is a box on the Buttons layer, 10 units along z.
        GameObject button = new GameObject("Button3D");
        button.AddComponent<BoxCollider>();
        button.transform.position = new Vector3(0f, 0f, 10f);
        button.layer = LayerMask.NameToLayer("Buttons");
        // A collider of another layer in front of it does not stop the ray.
        new GameObject("Wall").AddComponent<BoxCollider>().transform.position = new Vector3(0f, 0f, 5f);

        Frame(KeyCode.Escape, true);
        Frame(KeyCode.Escape, false);
        // Escape reports a single down event, on the ScriptsHolder object, and nothing for the
        // release.
        Assert.Equal(new[] { "down ScriptsHolder" }, events);
        events.Clear();

        input.SetCamera(new GameObject("Camera").AddComponent<Camera>());
        Input.mousePosition = new Vector3(640f, 360f, 0f);
        Frame(KeyCode.Mouse0, true);
        Frame(KeyCode.Mouse0, false);
        // With the mouse, pressed comes before down on the press frame. Each frame whose ray still
        // hits the button also adds a hover.
        Assert.Equal(new[] { "pressed Button3D", "down Button3D", "hover Button3D", "up Button3D", "hover Button3D" }, events);
        events.Clear();

        Application.platform = RuntimePlatform.Android;
        // On Android the manager reads touches instead of the mouse. Began gives down, Moved gives
        // pressed and Ended gives up, each followed by hover.
        Frame(TouchPhase.Began);
        Frame(TouchPhase.Moved);
        Frame(TouchPhase.Ended);
        Assert.Equal(new[] { "down Button3D", "hover Button3D", "pressed Button3D", "hover Button3D", "up Button3D", "hover Button3D" }, events);
    }

    [Fact]
    public void UiButtonClickSoundsAndPressesAndPointerSwitchesTheCursor()
    {
        StartGame();
        Record();
        ButtonsEventTriggers triggers = Opening.Child(GameManager.Instance.GetCanvas().gameObject, "UiButton").AddComponent<ButtonsEventTriggers>();
        // This frame lets the new component start and hook onto its Button before the click.
        EngineHost.RunFrame();

        // Invoking onClick acts as a click: it sends a down event for the button's object and
        // plays the switch sound.
        triggers.GetComponent<Button>().onClick.Invoke();
        Assert.Equal(new[] { "down UiButton" }, events);
        Assert.True(GameManager.mainSoundHolder.transform.Find("BUTTON Plastic Light Switch Off (mono)").GetComponent<AudioSource>().isPlaying);

        // Entering shows the hand cursor and sends pressed. Leaving clears the cursor and sends
        // up.
        triggers.OnPointerEnter(new PointerEventData());
        Assert.Same(Resources.Load("Textures/Hand"), Cursor.current);
        triggers.OnPointerExit(new PointerEventData());
        Assert.Null(Cursor.current);
        Assert.Equal(new[] { "down UiButton", "pressed UiButton", "up UiButton" }, events);
    }

    [Fact]
    public void SpriteAndScaleShowHoverOnlyWhileHoverEventsArrive()
    {
        StartGame();
        GameObject button = new GameObject("HoverButton");
        SpriteRenderer background = button.AddComponent<SpriteRenderer>();
        ChangeSpriteButtonStates states = button.AddComponent<ChangeSpriteButtonStates>();
        states.normalTexture = new Sprite();
        states.hoverTexture = new Sprite();
        states.sprite = true;
        states.scale = true;
        states.scaleValue = 1.2f;
        // The first frame shows the normal sprite.
        EngineHost.RunFrame();
        Assert.Same(states.normalTexture, background.sprite);

        GameManager.Instance.GetInputManager().TriggerButtonHoverEvent(button);
        EngineHost.RunFrame();
        Assert.Same(states.hoverTexture, background.sprite);
        Assert.Equal(new Vector3(1.2f, 1.2f, 1.2f), button.transform.localScale);

        // Hover lasts only for the frame after each event. With no event, the next frame restores
        // the normal sprite and a scale of 1.
        EngineHost.RunFrame();
        Assert.Same(states.normalTexture, background.sprite);
        Assert.Equal(Vector3.one, button.transform.localScale);

        // Hidden and shown again, it still hears the hover.
        button.SetActive(false);
        button.SetActive(true);
        GameManager.Instance.GetInputManager().TriggerButtonHoverEvent(button);
        EngineHost.RunFrame();
        Assert.Same(states.hoverTexture, background.sprite);
    }
}
