/*
 * Shows the saved current car as a still display model. At the end of the first frame it reads the
 * car index and instantiates that prefab under this object. Its behaviours, animations, particles
 * and rider are switched off and its physics is frozen. Then the car's UpgradeCar refreshes the
 * upgrades, which needs the reference kept while the car was built.
 */
using UnityEngine;
using System.Collections;

public class CarHandlerGarage : MonoBehaviour {

	//VARIABLES
	//Public
	public GameObject [] cars;
	Vector3 []scales=new Vector3[]{new Vector3(1,1,1),new Vector3(1,1,1),new Vector3(1,1,1)};
		
	private int carNumber;
	private UpgradeCar upgrades;
	/// <summary>
	/// Indexed by the car number, like scales, so with three entries the saved index must be 0 to
	/// 2; car 1, for example, sits 1.05 units up.
	/// </summary>
	float[] positionsY=new float[]{0.33f,1.05f,0.38f};
	
	//PUBLIC FUNCTIONS
	void Start () {
	StartCoroutine(Initialize());
	}

	IEnumerator Initialize()
	{
		yield return new WaitForEndOfFrame();
		carNumber = GameManager.Instance.GetGameStatus().savedProperties.currentCar;
		InitializeCar();
		ActivateCurrentUpgrades();
	}

	void InitializeCar()
	{
		GameObject car = Instantiate (cars [carNumber]) as GameObject;
		MonoBehaviour[] scripts = car.GetComponents<MonoBehaviour> ();
		foreach (MonoBehaviour script in scripts)
		{
			// Exact type match: a subclass of UpgradeCar would be disabled and not stored, leaving
			// upgrades null.
			if (script.GetType () != typeof(UpgradeCar))
			{
				script.enabled = false;
			}
			else
			{
				upgrades = script as UpgradeCar;
			}
		}
		
		Animation[] animations = car.GetComponentsInChildren<Animation> ();
		
		foreach (Animation anim in animations)
		{
				anim.enabled = false;	
		
		}


		ParticleSystem[] particles = car.GetComponentsInChildren<ParticleSystem> ();
		
		foreach (ParticleSystem particle in particles)
		{
			particle.gameObject.SetActive(false);	
			
		}

		car.SetActive (true);
		car.transform.SetParent(transform,false);
		car.transform.localPosition =new Vector3(0,positionsY[carNumber],0);
		car.transform.localScale =scales[carNumber];
		car.transform.FindChild("rider").gameObject.SetActive(false);


		// Child 0 is the new car only if this object had no children before.
		transform.GetChild(0).rigidbody.velocity=Vector3.zero;
		transform.GetChild(0).rigidbody.isKinematic=true;
		transform.GetChild(0).rigidbody.useGravity=false;
		transform.GetChild(0).rigidbody.detectCollisions=false;

		
	}



public void ActivateCurrentUpgrades()
	{
		upgrades.RefreshUpgrades ();
		
	}
	

}
