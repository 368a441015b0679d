/*
 * Fires a beam prefab loaded from Resources on a repeating cycle. Each coroutine waits delayTime,
 * spawns a beam along the emitter's right axis, starts the next cycle, then destroys its own beam
 * after timeToDestroy.
 */
using UnityEngine;
using System.Collections;

public class LaserAuto : MonoBehaviour
{	
	private GameObject Missile;
	public float timeToDestroy;
	public float delayTime = 3;

	void Start(){
		Missile = Resources.Load ("Bullet/LaserAuto")as GameObject;	
		StartCoroutine(InstantiateLaserRay());
	}
	
	
	private IEnumerator InstantiateLaserRay()
	{
		yield return new WaitForSeconds(delayTime);
		
		Vector3 direction = transform.right;
		Vector3 missileposition = transform.position;
		Quaternion missilerotate = transform.rotation;
		
		GameObject bullet = (GameObject)Instantiate (Missile, missileposition, missilerotate);
		bullet.transform.SetParent(transform);
        bullet.transform.forward = (direction);
		
		// With delayTime 3 and timeToDestroy 2, beams appear at 3, 6 and 9 seconds and each lasts
		// 2. A value of zero or less leaves one beam in place and starts no more.
		if(timeToDestroy > 0)
		{
			StartCoroutine(InstantiateLaserRay());
		
			yield return new WaitForSeconds(timeToDestroy);
		
			// While the car is stopped, the beam is left in place until the car moves again.
			while(LevelController.stopCar)
			{
				yield return null;
			}
			Destroy(bullet);
		}
	}
	
}
