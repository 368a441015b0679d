/*
 * Fires a mortar shell every delayTime seconds while the player's car is between 0 and 400 units
 * behind this launcher along z and the level has not stopped the car.
 */
using UnityEngine;
using System.Collections;

public class MortarAuto : MonoBehaviour {

	GameObject Missile;
	public float timeToDestroy;
	private GameObject playerGo;
	public float delayTime = 3f;

	void Start()
	{
		playerGo = GameObject.Find ("MainCar" + GameManager.Instance.GetGameStatus ().savedProperties.currentCar);
		
		// Falls back to MainCar0, MainCar1 and MainCar2 in that order and keeps the first one
		// found.
		if (playerGo == null) {
			for (int i =0; i<3; i++)
			{  
				playerGo = GameObject.Find ("MainCar" + i);
				if(playerGo)
				{
					break;
				}
			}
		}

		Missile = Resources.Load ("Bullet/MortarAuto") as GameObject;
		StartCoroutine (InstantiateLaserRay ());
	}
	
	IEnumerator InstantiateLaserRay(){

		yield return new WaitForSeconds (delayTime);

		// The distance is taken after the wait, so the range check uses where the car is now.
		float distancebetweenRocketAndCar = transform.position.z - playerGo.transform.position.z;

		// Example: launcher at z 500 and car at z 200 gives 300, so it fires. A car at z 550 gives
		// -50, so it does not fire.
		if (!LevelController.stopCar && distancebetweenRocketAndCar<400f && distancebetweenRocketAndCar>0f) {
			Vector3 direction = transform.right;
			Vector3 missileposition = transform.position;
			Quaternion missilerotate = transform.rotation;
			GameObject bullet = (GameObject)Instantiate (Missile, missileposition, missilerotate);
			// Parented to the launcher, so the shell is destroyed along with it.
			bullet.transform.SetParent(transform);
			bullet.transform.forward = direction;
		}
		// Each cycle starts the next one, so firing repeats until this object is disabled or
		// destroyed.
		StartCoroutine (InstantiateLaserRay ());
	}

}
