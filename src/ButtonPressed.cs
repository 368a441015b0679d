/*
 * Handler type for IInput's onButtonPressed event, given the button's GameObject.
 */
using UnityEngine;

public delegate void ButtonPressed(GameObject button);
