/*
 * Moves a projectile along its forward axis, and on contact spawns an effect under
 * BulletAndShellHolder and removes itself. Entering an object named Trigger deals full Damage to
 * it. A collision deals half Damage to every Trigger within ExplosionRadius of the first contact
 * point.
 */
using UnityEngine;

public class Damage : DamageBase
{
	public bool Explosive = false;
	public float TimeActive;
	public float ExplosionRadius = 20.0f;
	public float ExplosionForce = 1000.0f;
	public bool HitedActive = true;

	private GameObject bulletHolder;
	private bool RigidbodyProjectile;
	
	public  float Speed = 80.0f;
	public  float SpeedMax = 80.0f;
	public  float SpeedMult = 1f;

	private float LifeTime = 3;
	void Start()
	{
		if(gameObject.name == "Mortar")
		{
			Destroy(gameObject, LifeTime);
		}
	}

	public void Active()
	{
		bulletHolder = GameObject.Find("BulletAndShellHolder");

		if (Effect) {
			GameObject ritter = (GameObject)Instantiate(Effect, transform.position, transform.rotation);
			ritter.transform.SetParent(bulletHolder.transform);
			Destroy(ritter, 3);
		}
		
		// Destroy is deferred to the end of the frame, so callers can keep using this object after
		// Active returns.
		Destroy(gameObject);		
	}

	void FixedUpdate()
	{
		if (!rigidbody) return;

		if (!RigidbodyProjectile) {
			rigidbody.velocity = transform.TransformDirection (Vector3.forward * Speed);
		} else if (rigidbody.velocity.normalized != Vector3.zero) {
			transform.forward = rigidbody.velocity.normalized;
		}

		if(Speed < SpeedMax)
		{
			// Speed ramps by SpeedMult per second and can pass SpeedMax by one step. With the
			// defaults, Speed already equals SpeedMax, so no ramp happens.
			Speed += (SpeedMult * Time.fixedDeltaTime);
		}
	}

	void OnTriggerEnter(Collider collider)
    {		
		if(collider.gameObject.name == "Trigger")
		{
			Active();
			collider.GetComponent<TriggerEvent>().ObjectHit(this.Damage);
		}
    }
	
	void OnCollisionEnter(Collision collision)
    {
		Active();
		{
			Collider[] cols = Physics.OverlapSphere(collision.contacts[0].point, ExplosionRadius );
			
			foreach(Collider hit in cols)
			{  
				if(hit.gameObject.name == "Trigger")
                {
                    // Halved with integer division, so a Damage of 15 deals 7 to each Trigger in
                    // range.
                    hit.GetComponent<TriggerEvent>().ObjectHit(this.Damage/2);
                }
            }

		}
    }
}
