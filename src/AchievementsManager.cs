/*
 * Keeps a local record of which achievements are already unlocked on the Google service, and
 * unlocks new ones through the GoogleGPGS singleton. CheckAchievement subscribes a handler and
 * requests the service's list. The handler copies each unlocked state into achievementsList and
 * then unsubscribes. SumbitAchievement reads that same list to skip achievements already known to
 * be complete.
 */
using UnityEngine;
using System.Collections.Generic;

public class AchievementsManager : MonoBehaviour,IAchievements {

	/// <summary>
	/// Indexed by (int)AchievementName, so the entry order must match the enum's numeric values.
	/// </summary>
	internal List<Achievement> achievementsList;

    public AchievementsManager()
	{
		// All twenty entries start incomplete, and their flags only become true once
		// OnAchievementsLoaded runs.
		achievementsList = new List<Achievement>()
		{
			new Achievement(AchievementName.Shoot5000Bullet, "Shoot 5000 Bullet", "ACHIEVEMENT_ID_01", false),
			new Achievement(AchievementName.Shoot1000ShotgunBullet, "Shoot 1000 Shotgun Bullet", "ACHIEVEMENT_ID_02", false),
			new Achievement(AchievementName.Shoot500Mortar, "Shoot 500 Mortar", "ACHIEVEMENT_ID_03", false),
			new Achievement(AchievementName.Shoot1000Missle, "Shoot 1000 Missle", "ACHIEVEMENT_ID_04", false),
			new Achievement(AchievementName.Stay3SecondsInAir, "Stay 3 Seconds In Air", "ACHIEVEMENT_ID_05", false),
			new Achievement(AchievementName.Finish5Levels, "Finish 5 Levels", "ACHIEVEMENT_ID_06", false),
			new Achievement(AchievementName.Finish10LevelsWith3Stars, "Finish 10 Levels With 3 Stars", "ACHIEVEMENT_ID_07", false),
			new Achievement(AchievementName.FinishOneWorldWith30Stars, "Finish One World With 30 Stars", "ACHIEVEMENT_ID_08", false),
			new Achievement(AchievementName.CollectAllStars, "Collect All Stars", "ACHIEVEMENT_ID_09", false),
			new Achievement(AchievementName.Earn50000Coins, "Earn 50000 Coins", "ACHIEVEMENT_ID_10", false),
			new Achievement(AchievementName.AllUpgradesForOneCar, "All Upgrades For One Car", "ACHIEVEMENT_ID_11", false),
			new Achievement(AchievementName.AllUpgradesForAllCars, "All Upgrades For All Cars", "ACHIEVEMENT_ID_12", false),
			new Achievement(AchievementName.BackFlip10, "Make 10 Back Flip", "ACHIEVEMENT_ID_13", false),
			new Achievement(AchievementName.FrontFlip10, "Make 10 Front Flip", "ACHIEVEMENT_ID_14", false),
			new Achievement(AchievementName.FinishOneLevelWithFullLife, "Finish One Level With 100% Life", "ACHIEVEMENT_ID_15", false),
			new Achievement(AchievementName.Shoot10TimesWithSpecialWeaponInOneLevel, "Shoot 10 Times With Special Weapon In One Level", "ACHIEVEMENT_ID_16", false),
			new Achievement(AchievementName.Spend14000Coins, "Spend 14000 Coins", "ACHIEVEMENT_ID_17", false),
			new Achievement(AchievementName.Destroy100Missiles, "Destroy 100 Missiles", "ACHIEVEMENT_ID_18", false),
			new Achievement(AchievementName.FinishOneLevelWithFullShield, "Finish One Level With 100% Shield", "ACHIEVEMENT_ID_19", false),
			new Achievement(AchievementName.Refill3Times, "Refill 3 Times", "ACHIEVEMENT_ID_20", false)
		};
	}

    public void SumbitAchievement(AchievementName name)
	{
		// Sends an unlock only when the local flag is still false and
		// GameManager.loginForAchievements is true; a (int)name of 20 or more throws.
		if (achievementsList [(int)name].achivementComplete == false && GameManager.loginForAchievements == true) 
		{
			GoogleGPGS.Instance ().UnlockAchievement (achievementsList [(int)name].idGoogle);
		}
	}

	public void CheckAchievement()
	{
		// Subscribes before requesting, so the handler is in place when the results arrive.
		GoogleGPGSAgent.OnAchievementsLoaded += new GoogleGPGSAgent.OnAchievementsLoaded_Delegate (OnAchievementsLoaded);
		GoogleGPGS.Instance ().LoadAchievements ();
	}

	private void OnAchievementsLoaded(List<GoogleAchievementInfo> achievements)
	{
		for (int i = 0; i < achievements.Count; i++) 
		{
			for (int j = 0; j < achievementsList.Count; j++) 
			{
				// For example, a returned entry with ID ACHIEVEMENT_ID_03 in the Unlocked state
				// marks Shoot500Mortar complete; flags are only ever set to true here, never
				// cleared.
				if (achievements [i].achievementId == achievementsList [j].idGoogle && achievements [i].state == GoogleAchievementState.Unlocked)
				{
					achievementsList [j].achivementComplete = true;
				}
			}
		}
		// Removing a new delegate for the same method still detaches the earlier one, so repeated
		// CheckAchievement calls do not stack handlers.
		GoogleGPGSAgent.OnAchievementsLoaded -= new GoogleGPGSAgent.OnAchievementsLoaded_Delegate (OnAchievementsLoaded);

	}
}
