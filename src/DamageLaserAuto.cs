/*
 * Casts a short beam every frame along the emitter's forward axis against the Player layer. On a
 * hit it spawns an explosion and drains the player car by Damage per second. It draws the beam
 * from the emitter to AimPoint with a LineRenderer.
 */
using UnityEngine;

public class DamageLaserAuto : DamageBase
{	
	public int	   Range				= 2;
	
	public Vector3 AimPoint;
	public GameObject Explosion;
	
	
	private LineRenderer trail;
	private GameObject bulletHolder;
    private GenericCar playerGo;
	
	
	void Awake(){
		// The saved current car is tried first, then MainCar0 to MainCar2 in order.
		playerGo = GameObject.Find("MainCar" + GameManager.Instance.GetGameStatus().savedProperties.currentCar)?.GetComponent<GenericCar>();
		if(playerGo == null)
		{
			for(int i=0;i<3;i++)
			{
				GameObject go = GameObject.Find("MainCar" + i);
				if(go)
				{
					playerGo = go.GetComponent<GenericCar>();
					break;
				}
			}
		}
		bulletHolder = GameObject.Find("BulletAndShellHolder");
	}

	void Update ()
	{	
		trail = gameObject.GetComponent<LineRenderer>();
		
		RaycastHit hit;
		GameObject ritter = null;
		if (Physics.Raycast (transform.position, transform.forward, out hit, Range, ( (1) << LayerMask.NameToLayer("Player") ) ) ) 
		{
			Debug.DrawRay(transform.position, transform.forward * Range, Color.red);

			AimPoint = hit.point;
			if (Explosion != null) {
				ritter = (GameObject)Instantiate(Explosion, AimPoint, transform.rotation);
				ritter.transform.SetParent(bulletHolder.transform);
				

				// Scaling by frame time keeps the drain frame-rate independent. For example,
				// Damage 10 at 60 fps applies about 0.17 each frame, which is 10 per second.
				playerGo.ApplyDamage(this.Damage * Time.deltaTime);
			}	
		} else {
			// With the emitter at (10, 0, 0), forward (-1, 0, 0) and Range 2, this gives (8, 0,
			// 0), a point Range units ahead.
			AimPoint = transform.forward + new Vector3(transform.position.x - Range + 1,transform.position.y,transform.position.z);
			Debug.DrawRay(transform.position, transform.forward * Range, Color.blue);
		}	
		
		if(ritter)
		{
			DamageBase d = ritter.GetComponent<DamageBase>();
			// A spawned explosion that carries a DamageBase inherits this emitter's TargetTag.
			if (d)
				d.TargetTag = TargetTag;
		}
		if (trail) {
			 trail.SetPosition(0,transform.position);
			 trail.SetPosition(1,AimPoint);
		}
		
	}
}
