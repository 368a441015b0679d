/*
 * Handler type for IInput's onButtonUp event, given the button's GameObject.
 */
using UnityEngine;
public delegate void ButtonUp(GameObject button);
