/*
 * Explodes a mortar shell on its first contact with anything that doesn't share its name. It
 * spawns an effect and removes itself. If a Player-layer collider lies within 5 units of the
 * contact, the player car takes a fixed 10 damage.
 */
using UnityEngine;

public class DamageMortarAuto : DamageBase
{
	public bool Explosive = false;
	public float TimeActive;
	public float ExplosionRadius = 20.0f;
	public float ExplosionForce = 1000.0f;
	public bool HitedActive = true;

   private GenericCar playerGo;

    private GameObject bulletHolder;
	private int playerLayer;
	

	public void Active()
	{	
		bulletHolder = GameObject.Find("BulletAndShellHolder");
		
		if (Effect) {
			GameObject ritter = (GameObject)Instantiate(Effect, transform.position, transform.rotation);
			ritter.transform.SetParent(bulletHolder.transform);
			Destroy(ritter, 3);
		}
		
		Destroy(gameObject);		
	}
	
	void Start()
	{
        // Finds the player car the same way as the other auto weapons. Debug.Break pauses the
        // editor when no car is found.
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
        if (playerGo == null)
        {
            Debug.Log("acuma sigur nu-i nici o masina in scena");
            Debug.Break();
        }
		
		playerLayer = LayerMask.NameToLayer("Player");
		
	}

	void OnCollisionEnter(Collision collision)
    {
		// Skipping same-named objects keeps shells that share a name from detonating each other.
		if(collision.gameObject.name != transform.name)
		{
			Active();
			// The search radius is a fixed 5 units here; ExplosionRadius isn't used.
			Collider[] cols = Physics.OverlapSphere(collision.contacts[0].point, 5);
			foreach(Collider hit in cols)
			{
				print(hit.gameObject.layer);
				print(playerLayer);
				if(hit.gameObject.layer == playerLayer)
				{
                    playerGo.ApplyDamage(10);
					// Returning after the first Player-layer collider keeps a car with several
					// colliders from taking the 10 damage more than once.
					return;
				}	
            }
		}	
    }
}
