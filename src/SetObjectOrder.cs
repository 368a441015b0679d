/*
 * Sets this object's renderer sorting layer and order at start.
 */
using UnityEngine;

public class SetObjectOrder : MonoBehaviour
{
	public string sortingLayerName;

	public int orderInLayer;

	private void Start()
	{
		renderer.sortingLayerName = sortingLayerName;
		renderer.sortingOrder = orderInLayer;
	}
}
