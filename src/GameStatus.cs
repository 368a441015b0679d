/*
 * Wraps the loaded save data with its saver. LoadGameStatus must run first, since saving uses the
 * save manager it stores. The armor and weapon properties read and write the slot of the current
 * car, and each write saves at once.
 */
using UnityEngine;

public class GameStatus
{
	public SavedProperties savedProperties;
	private ISave<SavedProperties> saveManager;
	
	public GameStatus()
	{
	
	}
	
	public void LoadGameStatus(SavedProperties _savedProperties)
	{
		savedProperties = _savedProperties;
		saveManager = GameManager.Instance.GetSaveManager();
	}
	
	public void SaveGameStatus()
	{
		saveManager.Save(savedProperties);
	}

	public int currentArmor
	{
		get
		{
			return savedProperties.currentArmor[savedProperties.currentCar];
		}
		set
		{

			savedProperties.currentArmor[savedProperties.currentCar] =value;
			SaveGameStatus();
		}


	}
	
	public int currentWeapon
	{
		get
		{
			return savedProperties.currentWeapon[savedProperties.currentCar];
		}
		set
		{
			savedProperties.currentWeapon[savedProperties.currentCar] =value;
			SaveGameStatus();
		}

	}





	
}
