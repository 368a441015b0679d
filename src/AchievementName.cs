/// <summary>
/// Lists the achievements that IAchievements.SumbitAchievement accepts. Values are numbered from
/// zero in the order declared, so reordering or inserting entries changes their underlying
/// integers.
/// </summary>
public enum AchievementName
{
    Shoot5000Bullet,
    Shoot1000ShotgunBullet,
    Shoot500Mortar,
    Shoot1000Missle,
    Stay3SecondsInAir,
    Finish5Levels,
    Finish10LevelsWith3Stars,
    FinishOneWorldWith30Stars,
    CollectAllStars,
    Earn50000Coins,
    AllUpgradesForOneCar,
    AllUpgradesForAllCars,
    BackFlip10,
    FrontFlip10,
    FinishOneLevelWithFullLife,
    Shoot10TimesWithSpecialWeaponInOneLevel,
    Spend14000Coins,
    Destroy100Missiles,
    FinishOneLevelWithFullShield,
    Refill3Times

}
