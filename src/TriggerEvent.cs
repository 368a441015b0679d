/*
 * Gives a destructible trigger object a life pool that bullet and projectile hits lower. When the
 * pool runs out, or the player's car drives into it, the object is removed, its parent's
 * TriggerData runs and the static onObjectDestroy event fires. A drive-through also damages the
 * car and shakes the camera.
 */
using UnityEngine;
using System.Collections;

public class TriggerEvent : MonoBehaviour
{
	public delegate void ObjectDestroy();
	public static event ObjectDestroy onObjectDestroy;
	
	public int objectLife = 10;
	public int objectLifeTemp;
	public float damage = 10.0f;
	
	
	private TriggerData triggerData;
	private GenericCar player;
	
	void Start()
	{
		if(!transform.parent.gameObject.name.Contains("++"))
		{
			// Objects whose parent name lacks ++ get 20 life, so a bullet dealing 5 needs four
			// hits instead of two.
			objectLife = 20;
		}
		objectLifeTemp = objectLife;
		StartCoroutine(Initialize());

	}
	
	private IEnumerator Initialize()
	{
		yield return new WaitForEndOfFrame();
		
		GameObject playerGo = GameObject.Find("MainCar" + GameManager.Instance.GetGameStatus().savedProperties.currentCar);
		if(playerGo == null)
		{
			for(int i=0;i<3;i++)
			{
				playerGo = GameObject.Find("MainCar" + i);
				if(playerGo)
				{
					break;
				}
			}
		}
		if(playerGo == null)
		{
			Debug.Log("acuma sigur nu-i nici o masina in scena");
			Debug.Break();
		}
		player = playerGo.GetComponent<GenericCar>();

	}	
	
	public static void TriggerObjectDestroyEvent() 
    {
        if (onObjectDestroy != null)
		    onObjectDestroy();
    }
	
	public void ObjectHit(int damage)
	{
		// Once life has gone to zero or below, further hits are ignored.
		if(objectLife <= 0) return;
		// Here damage is the int parameter, which hides the float field of the same name.
		objectLife -= damage;
		
		if(objectLife <= 0)
		{
			// The collider is disabled at once because Destroy only takes effect at the end of the
			// frame.
			transform.collider.enabled = false;
			Destroy(transform.gameObject);
			
			triggerData = transform.parent.GetComponent<TriggerData>();
			triggerData.ExecuteDynamicObject();
			TriggerObjectDestroyEvent();
		}
	}
	void OnTriggerEnter(  Collider other  ){


		if(other.tag == "Player")
		{
            CameraManagerFollow.cameraShake = true;
	       	CameraManagerFollow.tempTimeForShake = CameraManagerFollow.timeForShake;

			transform.collider.enabled = false;
			Destroy(transform.gameObject);
			
			triggerData = transform.parent.GetComponent<TriggerData>();
			triggerData.ExecuteDynamicObject();
			// The car takes the float damage field, 10 by default.
			player.ApplyDamage(damage);
			WheelCar.flip = false;
            TriggerObjectDestroyEvent();
		}	
	}

}
