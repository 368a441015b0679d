/*
 * Sets the chosen axes of this object's local scale from the screen aspect ratio relative to 16:9,
 * leaving the other axes unchanged.
 */
using UnityEngine;

public class ScaleObject : MonoBehaviour
{
	public ScaleType scaleType;

	float dim2 = 0;
	
	void StartDeactivated()
	{
		float resizeScale = ((float)Screen.width / (float)Screen.height);

		if(Screen.width > Screen.height)
		{
			// A 16:9 screen in either orientation gives resize 1; a square screen counts as
			// portrait and gives 1.78.
			dim2 = 9f/16f;
		}
		else
		{
			dim2 = 16f/9f;
		}

		// Example: a 2400x1080 landscape screen gives 2.222 × 0.5625 = 1.25.
		float resize = resizeScale * dim2;
		
		if(scaleType == ScaleType.Horizontal)
		{
			transform.localScale = new Vector3(resize, transform.localScale.y, transform.localScale.z);
		}
		
		if(scaleType == ScaleType.Vertical)
		{
			transform.localScale = new Vector3(transform.localScale.x, resize, transform.localScale.z);
		}
		
		if(scaleType == ScaleType.Both)
		{
			transform.localScale = new Vector3(resize, resize, transform.localScale.z);
		}
	}

	/// <summary>
	/// Same computation as StartDeactivated but callable from outside; it overwrites the axes, so
	/// repeated calls do not compound.
	/// </summary>
	public void ChangeScaleDeactivated()
	{
		float resizeScale = ((float)Screen.width / (float)Screen.height);

		if(Screen.width > Screen.height)
		{
			dim2 = 9f/16f;
		}
		else
		{
			dim2 = 16f/9f;
		}

		float resize = resizeScale * dim2;
		
		if(scaleType == ScaleType.Horizontal)
		{
			transform.localScale = new Vector3(resize, transform.localScale.y, transform.localScale.z);
		}
		
		if(scaleType == ScaleType.Vertical)
		{
			transform.localScale = new Vector3(transform.localScale.x, resize, transform.localScale.z);
		}
		
		if(scaleType == ScaleType.Both)
		{
			transform.localScale = new Vector3(resize, resize, transform.localScale.z);
		}

	}
}
