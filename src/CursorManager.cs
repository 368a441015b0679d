/*
 * Switches the hardware cursor between a default texture and a hand texture. Two flags make
 * repeated calls for the cursor already shown skip Cursor.SetCursor.
 */
using UnityEngine;

public class CursorManager : MonoBehaviour, ICursor
{
	/// <summary>
	/// Left null, so SetDefaultCursor passes null to Cursor.SetCursor, which shows the system
	/// cursor.
	/// </summary>
	Texture2D defaultCursor;
	Texture2D hoverCursor;
	
	bool hoverCursorActive = false;
	bool defaultCursorActive = false;
	
	// Use this for initialization
	void Start () 
	{
		hoverCursor = Resources.Load("Textures/Hand") as Texture2D;
		SetDefaultCursor();
	}
	
	#region ICursor implementation
	public void SetDefaultCursor()
	{
		if (defaultCursorActive == false) {
			Cursor.SetCursor(defaultCursor, Vector2.zero, CursorMode.Auto);
			
			defaultCursorActive = true;
			hoverCursorActive = false;
		}
		
	}
	
	public void SetHoverCursor()
	{
		if (hoverCursorActive == false) {
			Cursor.SetCursor(hoverCursor, Vector2.zero, CursorMode.Auto);
			
			hoverCursorActive = true;
			defaultCursorActive = false;
		}
	}
	#endregion
}
