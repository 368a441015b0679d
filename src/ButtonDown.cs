/*
 * Handler type for IInput's onButtonDown event, given the button's GameObject.
 */
using UnityEngine;

public delegate void ButtonDown(GameObject button);
