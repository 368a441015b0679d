/*
 * Handles a rocket that can be shot down or can explode on contact. Bullet hits lower RocketLife
 * until the rocket is destroyed and counted in the saved missile total. A collision deals
 * level-based damage and a camera shake to the player car when a Player-layer collider is within
 * ExplosionRadius.
 */
using UnityEngine;

public class DamageRocketAuto : DamageBase
{
	public bool Explosive = false;
	public float TimeActive;
	public float ExplosionRadius = 20.0f;
	public float ExplosionForce = 1000.0f;
	public bool HitedActive = true;
	public int RocketLife = 20;
	public int TempRocketLife;
	
	private int playerLayer;
	private GenericCar playerGo;
	private GameStatus gameStatus;
	
	public void Active()
	{

		if (Effect) {
			GameObject ritter = (GameObject)Instantiate(Effect, transform.position, transform.rotation);
			Destroy(ritter, 3);
		}
		
		Destroy(gameObject);		
	}
	
	void Start()
	{
        playerGo = GameObject.Find("MainCar" + GameManager.Instance.GetGameStatus().savedProperties.currentCar)?.GetComponent<GenericCar>();
        if (playerGo == null)
        {
            for (int i = 0; i < 3; i++)
            {
                GameObject go = GameObject.Find("MainCar" + i);
                if (go)
                {
                    playerGo = go.GetComponent<GenericCar>();
                    break;
                }
            }
        }
		gameStatus = GameManager.Instance.GetGameStatus();
		// TempRocketLife keeps the starting value, since RocketLife itself is reduced by hits.
		TempRocketLife = RocketLife;
		playerLayer = LayerMask.NameToLayer("Player");
	}

    public void ObjectHit(int damage)
    {
        // Shot damage lowers RocketLife; the first hit at or below zero counts a destroyed
        // missile, and later hits are ignored.
        if (RocketLife <= 0)
            return;
        // With RocketLife 20 and the bullet's damage of 5, the fourth hit destroys the rocket.
        RocketLife -= damage;
        if (RocketLife <= 0)
        {
            Active();
			gameStatus.savedProperties.totalMissileDestroy++;			
			// The achievement is submitted on every destruction once the saved count reaches 100,
			// not only on the hundredth.
			if(gameStatus.savedProperties.totalMissileDestroy >= 100)
			{
				GameManager.Instance.GetAchievementManager().SumbitAchievement(AchievementName.Destroy100Missiles);
			}
			
        }
    }

	
	void OnCollisionEnter(Collision collision)
    {
		// Levels 1 to 4 deal 5 damage; level 5 and later deal 20.
		if(gameStatus.savedProperties.currentLevel < 5)
		{
			Damage = 5;
		}
		else
		{
			Damage = 20;
		}
		if(collision.gameObject.name != transform.name)
		{
			Active();
			Collider[] cols = Physics.OverlapSphere(collision.contacts[0].point, ExplosionRadius);
			foreach(Collider hit in cols)
			{
				if(hit.gameObject.layer == playerLayer)
				{
                    playerGo.ApplyDamage(Damage);
                    CameraManagerFollow.cameraShake = true;
                    // Resetting the shake timer restarts any shake that is already running.
                    CameraManagerFollow.tempTimeForShake = CameraManagerFollow.timeForShake;
					return;
				}	
				

            }
		}	
    }
}
