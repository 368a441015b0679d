using UnityEngine;
using System.Collections;
using System;

public class CameraManagerFollow : MonoBehaviour
{
	//--------------------PRIVATE FORMULA VARS--------------------//
	public Transform target; //Assign this to the Traffic Car that is current
	public bool lookAtTarget = false;
	private Vector3 wantedPosition; //The vector3 we lerp towards for the camera position

	private float distance = 0; //The distance makes the camera smooth out, we prefer slightly variable distance
	private float height = 0; //Height is where the camera goes
	private float xPoz = 0; //the objective space of this variable depends on the minXPoz and maxXPoz variables, but usually this one is negative (backwards from the car)
	private Vector3 rotation = new Vector3(0, 0, 0); //The vector3 for rotation the camera LERP goes towards
	private float percent = 0; //There's a distance percentage function
	private float frames = 0; //Frames count up over time, used for camera lerping
	private float maxFrames = 5.0f; //Doesn't really matter where this resets to, but it does matter in the way it affects the flow of the game.
	//--------------------PRIVATE FORMULA VARS--------------------//
	
	//--------------------PUBLIC FORMULA VARS--------------------//
	public static float maxDistance = 13f; //How far out we want the camera when it's at top speed
	public static float maxHeight = 6f; //Height to aim for
	public static float maxXPoz = 3f; //How much to go to the side we're sliding
	public static Vector3 maxRotation = new Vector3(14, 280, 0); //How much to rotate the camera at max speed, we don't use the Z variation of this vector3
	
	public static float minDistance = 6f; //How far out we want the camera when it's at 0 speed
	public static float minHeight = 4f; //Height to aim for
	public static float minXPoz = -5f; //How much to go to the side we're sliding
	public static Vector3 minRotation = new Vector3(14, 330, 0); //How much to rotate the camera at 0 speed, we don't use the Z variation of this vector3
	
	public static float maxSpeed = 20f; //What is considered as max speed
	public static float cameraSpeed = 0.5f;
	
	public static bool forwardDirection = false; //Use the preferred system and this is false, we don't use this on inspector
	//--------------------PUBLIC FORMULA VARS--------------------//

	//-------------------CAMERA SHAKE VARS-----------------------//
	private int currentCar;
	public static int MaxShake = 150;
	public static bool cameraShake; //This is initialized as false and turned to true from external scripts, the only check it does is in the Update, so from there on it checks it continously but only does something with it if it's true
	public static float timeForShake = 2; //Default time in seconds of camera shake, see public variable tempTimeForShake for more info
	public static float tempTimeForShake = 0; //Based off public variable timeForShake, works so we can have camera shake impulses of different times
	//-------------------CAMERA SHAKE VARS-----------------------//
	//-------------------CAMERA VIBRATE VARS-----------------------//
	static bool vibeOn;
	static bool qualityHigh;
	//-------------------CAMERA VIBRATE VARS-----------------------//
	private float Shake = 50f;

	void Start()
	{
		if(qualityHigh)
			Debug.Log("q");
		
		//set the necessary referances
		StartCoroutine(MakeReferences());

		// Seeds the countdown so the first shake lasts the full default time.
		tempTimeForShake = timeForShake;

		vibeOn = GameManager.Instance.GetGameStatus().savedProperties.vibrationOn;
		qualityHigh = GameManager.Instance.GetGameStatus().savedProperties.qualityHigh;

	}
	//set the necessary referances
	IEnumerator MakeReferences()
	{
		// The car lookup is delayed to the end of the first frame. Until target is set,
		// FixedUpdate does nothing because of the target check.
		yield return new WaitForEndOfFrame ();
		
		maxFrames = 5f;
		
		//find the correct car model and set the target acordingly
		
		currentCar = GameManager.Instance.GetGameStatus ().savedProperties.currentCar;
		// Relies on the car object being named "MainCar" followed by the saved car index.
		GameObject carGo = GameObject.Find ("MainCar" + currentCar);
		
		//If we got an error, destroy this script so the camera will get stuck in whatever place it is already in
		if (!carGo) {
			Debug.Log("there is no MainCar" + currentCar);
			// Only this component is removed, so the camera stays wherever it is.
			Destroy(this);
			yield break;
		} else {
			target = carGo.transform;
		}
	}
	
	void FixedUpdate()
	{
		if (target) {
			//This is an absolute toggle to hide or put the camera behind the car
			if (lookAtTarget) {
				frames = 0;
				transform.LookAt (target);
				// The camera's current y is stored in distance, so following mode lerps distance
				// on from that value when lookAtTarget is turned off.
				distance = transform.position.y; //remember the original position y so the camera will return and stay without moving
			} else {
				
				if (!forwardDirection) {
					//calculate frames lerp for lerping towards camera destination
					if (frames < maxFrames) {
						frames += Time.deltaTime;
					} else {
						frames = maxFrames;
					}
				
					//calculate distance
					distance = Mathf.Lerp (distance, WheelCar.carVelocity * maxDistance / maxSpeed, cameraSpeed * Time.deltaTime);
					// Clamps distance so that maxDistance - distance never drops below
					// minDistance, which caps distance at 7 with the defaults. For example,
					// carVelocity 20 gives a lerp target of 20*13/20 = 13, which is clamped to 7,
					// so percent reaches 1.
					if ((maxDistance - distance) < minDistance) {
						distance = maxDistance - minDistance;
					}
				
					//calculate the percentage of how high we're supposed to go, how fast we're supposed to go, and how much in rotation do we need
					percent = distance / (maxDistance - minDistance);
					height = (maxHeight - minHeight) * percent;
					xPoz = (maxXPoz - minXPoz) * percent;
				
					rotation.x = minRotation.x + (maxRotation.x - minRotation.x) * percent;
					rotation.y = minRotation.y + (maxRotation.y - minRotation.y) * percent;
				
					// Mirrors the interpolation so the angle runs from max at rest to min at top
					// speed. With the defaults, rotation.y is 280 at percent 0 and 330 at percent
					// 1, while X stays 14.
					rotation.x = minRotation.x + (maxRotation.x - rotation.x);
					rotation.y = minRotation.y + (maxRotation.y - rotation.y);
				
					//the exact position we need to go towards
					wantedPosition = new Vector3 (target.transform.position.x + (maxDistance - distance), 
					                              target.transform.position.y + (maxHeight - height), 
					                              target.transform.position.z + (-xPoz));
				

					float cameraPosX = Mathf.Lerp (transform.position.x, wantedPosition.x, frames / maxFrames);
					float cameraPosY = Mathf.Lerp (transform.position.y, wantedPosition.y, frames / maxFrames);
					float cameraPosZ = Mathf.Lerp (transform.position.z, wantedPosition.z, frames / maxFrames);
				
					float cameraRotX = Mathf.Lerp (transform.localEulerAngles.x, rotation.x, frames / maxFrames);
					float cameraRotY = Mathf.Lerp (transform.localEulerAngles.y, rotation.y, frames / maxFrames);
					float cameraRotZ = Mathf.Lerp (transform.localEulerAngles.z, rotation.z, frames / maxFrames);

					if(cameraShake==true)
					{
						
						if(tempTimeForShake>0)
						{	
							// Each axis is jittered by up to ±0.5 * Shake * 0.002 = ±0.05 units
							// around the smoothed position, with a new value each physics step.
							transform.position =new Vector3(cameraPosX,cameraPosY,cameraPosZ)+new Vector3(UnityEngine.Random.value-0.5f,UnityEngine.Random.value-0.5f,UnityEngine.Random.value-0.5f)*Shake*0.002f;	
							if(vibeOn && tempTimeForShake > timeForShake-0.005f && !Application.isEditor)
							{
							}
							
							// The timer runs down by frame time. When it runs out, shake stops on
							// the next step with no jitter applied.
							tempTimeForShake-=Time.deltaTime;
						}
						else
						{
							// Restores the full duration so the next external trigger shakes for
							// timeForShake seconds again; this step follows without jitter.
							cameraShake = false; //here's how we trigger the timeout and shut down the animation
							tempTimeForShake = timeForShake;
							transform.position = new Vector3 (cameraPosX, cameraPosY, cameraPosZ);
						}
						
					}
					else
					{
						transform.position = new Vector3 (cameraPosX, cameraPosY, cameraPosZ);
					}
				
					transform.localEulerAngles = new Vector3 (cameraRotX, cameraRotY, cameraRotZ);
				
				} else {
					//calculate the distance, and need for clamping between min and max distances
					distance = Mathf.Lerp (distance, WheelCar.carVelocity * maxDistance / maxSpeed, cameraSpeed * Time.deltaTime);
					if (distance < minDistance) {
						distance = minDistance;
					}
					
					if (distance > maxDistance) {
						distance = maxDistance;
					}
					
					//calculate the percentage of higher we need to go, towards right/left, and how much rotation we need
					percent = (distance - minDistance) / (maxDistance - minDistance);
					height = minHeight + (maxHeight - minHeight) * percent;
					xPoz = minXPoz + (maxXPoz - minXPoz) * percent;
					
					rotation.x = minRotation.x + (maxRotation.x - minRotation.x) * percent;
					rotation.y = minRotation.y + (maxRotation.y - minRotation.y) * percent;
					
					//the exact place we need to go towards
					wantedPosition = new Vector3 (target.transform.position.x + distance, 
					                              target.transform.position.y + height, 
					                              target.transform.position.z + xPoz);
				

					// This mode applies position and rotation directly with no smoothing.
					transform.position = wantedPosition;
					transform.localEulerAngles = rotation;
				
				}
			
			}
			
			
		}
		
	}
	
	//given 3 parameters, a vector3 to be rotated, a vector3 around which to rotate and a quaternion for rotation, return the resulting vector3
	Vector3 RotateAroundPoint(Vector3 point, Vector3 pivot,Quaternion angle)
	{
		// Moves the point into pivot-relative space, rotates it, then moves it back, so the pivot
		// itself stays fixed.
		Vector3 dir = point - pivot;
		dir = angle * dir; 
		dir += pivot;
		return dir;
	}
	
}
