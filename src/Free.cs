/*
 * Holds the action-name and reward texts of one free-action button; ShopController fills them.
 */
using UnityEngine;
using UnityEngine.UI;

public class Free : MonoBehaviour 
{
	#region variables

	public Text label;
	public Text coins;

	#endregion variables
}
