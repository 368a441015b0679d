/*
 * Handler type for IInput's onButtonHover event, given the button's GameObject.
 */
using UnityEngine;

public delegate void ButtonHover(GameObject button);
