using UnityEngine;

/// <summary>
/// Handler for ILoader.onPopupWasClosed. It receives the interface that opened the popup.
/// </summary>
public delegate void PopupWasClosed(GameObject parent);
