using UnityEngine;

/// <summary>
/// Handler for IInput.onScreenTouch. It receives the touch position in screen pixels.
/// </summary>
public delegate void ScreenTouch(Vector2 position);
