/*
 * Serializable save record of progress, settings, per-car equipment and play counters; the
 * initializers are the values of a fresh save.
 */
using System;

[Serializable]
public class SavedProperties
{
	
	public int currentLevel=1;
	public int currentCar=2;
	public int showAdsNumber=-1;
	public int levelsDone;
	
	
	public bool world2Unlocked;
	public bool world3Unlocked;
	public float shield;
	public float health = 100f;
	public int coins;
	public bool qualityOverwritten;
	public bool vibrationOn;
	public bool musicOn=true;
	public bool storyWasShowed=false;
	public bool soundOn=true;
	public bool qualityHigh=true;
	public bool hasBoughtSomething = true;
	public SuportedLanguages lang;
	/// <summary>
	/// One slot per car, indexed by currentCar through GameStatus, so currentCar must stay below
	/// the array length.
	/// </summary>
	public int[] currentArmor=new int[3];
	public int[] currentWeapon=new int[3];


	public bool liked=false;
	public bool followed=false;
	public bool rated=false;
	public int levelToRate=5;
	public bool isTutorial=true;
	
	
	/// <summary>
	/// WheelCar raises the flip counters and stores the longest airtime in timeInAir.
	/// </summary>
	public int totalMinigunBullet=0;
	public int totalShotgunBullet=0;
	public int totalRocketFiered=0;
	public int totalMortarFiered=0;
	public int totalFrontFlip=0;
	public int totalBackFlip=0;
	public int totalMissileDestroy=0;
	public int totalRepaired=0;
	public int totalCoinsSpend=0;
	public int totalRefill=0;
	public float timeInAir=0;
	
	
	/// <summary>
	/// One byte per level, the same 30 levels as the rows of Enums.starsLimits.
	/// </summary>
	public byte[] starsOnEachLevel=new byte[30]; 
	
}
