/*
 * Holds the name, coin amount and price texts of one purchasable pack row; InApps fills them.
 */
using UnityEngine;
using UnityEngine.UI;

public class Pack : MonoBehaviour 
{
	#region variables

	public Text label;
	public Text coins;
	public Text price;

	#endregion variables
}
