/*
 * Resolves a shot the moment it spawns, using a raycast along the object's up axis. A rocket or
 * trigger object that is hit takes damage straight away. The bullet then only moves as a visual
 * until it passes the hit point or its one-second timer ends.
 */
using UnityEngine;

public class Bullet : MonoBehaviour 
{
	private float speed;
	private bool objWasHit;
	private Vector3 hitPoint;
	private float distanceToTarget;
	private GameObject hitObject;
	private int damage;
	
	public GameObject gunMuzzle;
	
	void Start () 
	{
		speed = 100f;
		
		Ray fireRay = new Ray(transform.position, transform.up);
		float fireRayLenght = 100f;
		damage = 5;
		
		RaycastHit hit;
		RaycastHit hitWall;
			// Checks only the DynamicObjects layer; a T4MObj hit closer than the target blocks the
			// shot.
			if (Physics.Raycast(fireRay, out hit, fireRayLenght, (1 << LayerMask.NameToLayer("DynamicObjects"))))
			{
				distanceToTarget = Vector3.Distance(transform.position, hit.point);
				if (Physics.Raycast(fireRay, out hitWall, distanceToTarget, (1 << LayerMask.NameToLayer("T4MObj"))))
				{
					objWasHit = false;
					// A blocked or missed shot deals no damage. At speed 100, the bullet covers
					// the 100-unit ray length in the one second before it is destroyed.
					Destroy(gameObject, 1f);
				}
				else
				{
					objWasHit = true;
					hitPoint = hit.point;
					hitObject = hit.collider.gameObject;
					
					if(hitObject.name.Contains("Rocket"))
					{
						hitObject.GetComponent<DamageRocketAuto>().ObjectHit(damage);
					}
					else
					{
						hitObject.GetComponent<TriggerEvent>().ObjectHit(damage);
						Instantiate(gunMuzzle, hitPoint, transform.rotation);
					}
				}
			}
			else
			{
				objWasHit = false;
				Destroy(gameObject, 1f);
			}
	}
	
	void Update () 
	{
		if(objWasHit)
		{
			// Only the z coordinate is compared, so the bullet is removed on the first frame its
			// world z is at or past the hit point's z.
			if(transform.position.z >= hitPoint.z)
			{
				Destroy(gameObject);
			}
		}
	
			// Moves along local up at speed times frame time, for example 100 × 0.016 = 1.6 units
			// in a 60 fps frame.
			this.transform.Translate(0, speed * Time.deltaTime, 0, Space.Self);
	}
}
