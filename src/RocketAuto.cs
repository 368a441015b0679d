/*
 * After a random start delay, fires a rocket every five seconds while the player's car is between
 * 0 and 200 units behind this launcher along z and the level has not stopped the car.
 */
using UnityEngine;
using System.Collections;

public class RocketAuto : MonoBehaviour {

	GameObject Missile;
	private float launchTime;
	private GameObject playerGo;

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

		Missile = Resources.Load ("Bullet/RocketAuto") as GameObject;

		// A random wait of 0.5 to 2 seconds, so launchers that start in the same frame fire at
		// different times.
		float waiting = Random.Range (0.5f, 2f);
		Invoke ("StartRocketLauncher", waiting);
	}

	void StartRocketLauncher()
	{
		StartCoroutine (InstantiateRocket ());
	}
	
	IEnumerator InstantiateRocket(){

		// Checked before the wait, so the first shot can come as soon as the launcher starts.
		float distancebetweenRocketAndCar = transform.position.z - playerGo.transform.position.z;

		if (!LevelController.stopCar && distancebetweenRocketAndCar<200f && distancebetweenRocketAndCar >0f) {
			Vector3 direction = transform.right;
			Vector3 missileposition = transform.position;
			Quaternion missilerotate = transform.rotation;
			GameObject bullet = (GameObject)Instantiate (Missile, missileposition, missilerotate);
			bullet.transform.SetParent(transform);
			bullet.transform.forward = direction;
		}
		yield return new WaitForSeconds (5f);
		// Each cycle starts the next one, so firing repeats until this object is disabled or
		// destroyed.
		StartCoroutine (InstantiateRocket ());
	}
}
