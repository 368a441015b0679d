/*
 * Drives a car built on WheelColliders. The InitializeCar coroutine polls for the Wheels, LookAt
 * and WheelColliders children, pairs each visual wheel with its collider by the name tags FL, FR,
 * RL, RR, ML and MR, and spawns wheel particles. Only then does it set carInitialized, which Move
 * waits for. Each step Move applies drive and brake through WheelActions, counts airborne wheels,
 * tracks airtime and flips for stats and achievements, adds tilt torque in the air and keeps the
 * car in the x = 0 plane. Car 1 gets snow particles, front-only suspension and front-only wheel
 * spin.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public abstract class WheelCar : GenericCar 
{

	//CLASSES
	[System.Serializable]
	protected class Wheel
	{
		public Transform transform;
		public WheelCollider collider;
		/// <summary>
		/// Degrees of spin, advancing by rpm × 6 × deltaTime (rpm × 360 / 60 per second); at 100
		/// rpm and a 0.02 s step that is 12 degrees.
		/// </summary>
		public float rotationValue = 0;
		public bool isOnAir;
		public Animation animation;
		public ParticleSystem dustParticleSystem;
		/// <summary>
		/// The two extra systems are filled only for car 1's front wheels, from the three children
		/// of the snow prefab.
		/// </summary>
		public ParticleSystem dustParticleSystem1;
		public ParticleSystem dustParticleSystem2;
	}
	//VARIABLES
	protected Wheel wheelFL;
	protected Wheel wheelFR;
	protected Wheel wheelRL;
	protected Wheel wheelRR;
	/// <summary>
	/// Middle wheels exist only when WheelColliders has ML or MR children; they have a collider but
	/// no visual transform.
	/// </summary>
	protected Wheel wheelML;
	protected Wheel wheelMR;
	protected WheelCarProperties engine;
	private bool auto=false;
	private float newZrotation;
	/// <summary>
	/// Reset at the start of each Move and raised by WheelActions for each visual wheel whose
	/// ground ray misses; middle wheels skip the ray, so above 3 means all four are airborne.
	/// </summary>
	private int wheelsOnAir = 0;
	/// <summary>
	/// Seconds the brake has been held; Move adds the step time once, and WheelActions clears it
	/// when the brake is released.
	/// </summary>
	private float brakeTime=0;
	private bool allowTilt = false;
	public static float carVelocity;
	private bool carInitialized=false;

	/// <summary>
	/// Static, so shared by every car; InitializeCar resets this and the other static flags.
	/// </summary>
	public static bool flip=false;
		

	private Transform wheelsTransform;
	internal Transform pctRef;
	bool suspensionsReady=false;
	
	public static bool playAnimationSuspension=false;


	private GameObject dustParticleSystemObj;
	private GameObject screwRight;
	private GameObject screwLeft;
	/// <summary>
	/// True while the flip angle from CheckForFlips lies between 80 and 270 degrees.
	/// </summary>
	internal bool onAirTargetDetect=false;


	
	/// <summary>
	/// Length of the current airborne streak in seconds.
	/// </summary>
	float tempTimeOnAir=0;
	/// <summary>
	/// Set when initialization ends; the first later step without stopCar clears it and the down
	/// input.
	/// </summary>
	bool gameStart;


	private int currentCar;
	public static bool takeDamage=false;
	public static bool drawRocketLock=false;
	public static bool drawableRocket=false;
	private bool isTitleScreen;
	



	//PUBLIC FUNCTIONS
	public override void Start ()
	{
		// StartCoroutine runs InitializeCar up to its first yield at once, so if every child is
		// already present the car is set up before base.Start runs.
		StartCoroutine(InitializeCar());
		base.Start ();
	}


	IEnumerator InitializeCar()
	{
		// Statics outlive the previous car, so they are cleared before this one starts.
		drawRocketLock=false;
		drawableRocket=false;
		flip=false;
		takeDamage=false;
		gameStatus=GameManager.Instance.GetGameStatus();
		// This wait and the ones below poll once a frame and log an error every frame, with no
		// time limit, until the object appears.
		while(gameStatus==null)
		{
			gameStatus=GameManager.Instance.GetGameStatus();

			Debug.LogError("gameStatus Not Found");
			yield return null;
		}
		currentCar=gameStatus.savedProperties.currentCar;

		



		wheelsTransform=transform.FindChild("Wheels");
		while(wheelsTransform==null)
		{
		wheelsTransform=transform.FindChild("Wheels");
			
			Debug.LogError("Wheels Transform Not Found");
			yield return null;
		
		}
		
		
		pctRef=transform.FindChild("LookAt");
		while(pctRef==null)
		{
		pctRef=transform.FindChild("LookAt");
			
			Debug.LogError("LookAt Transform Not Found");
			yield return null;
		
		}
		
		
		Transform wheelsCollider	=transform.FindChild("WheelColliders");
		while(wheelsCollider==null)
		{
		wheelsCollider	=transform.FindChild("WheelColliders");
			
			Debug.LogError("Wheels Colliders Not Found");
			yield return null;
		
		}



		// Any scene whose name lacks "World" counts as the title screen, where wheel dust never
		// turns on.
		if(Application.loadedLevelName.Contains("World"))
		{
			isTitleScreen=false;
		}
		else
		{
			isTitleScreen=true;
		}




		if(currentCar==1)
		{
			// GameObject.Find searches the whole scene by name, not just this car's children.
			screwLeft=GameObject.Find("screw_Left");
			while(screwLeft==null)
			{
			screwLeft=GameObject.Find("screw_Left");
				
				Debug.LogError("screwLeft Not Found");
				yield return null;
			
			}
			
			screwRight=GameObject.Find("screw_Right");
			while(screwRight==null)
			{
			screwRight=GameObject.Find("screw_Right");
				
				Debug.LogError("screwRight Not Found");
				yield return null;
			
			}
		}


		// Names match by substring and each test is separate. Each of FL, FR, RL and RR must be
		// found here, because the collider loop below writes into these wheels and Move passes all
		// four to WheelActions.
		for(int i=0;i<wheelsTransform.childCount;i++)
		{
			if(wheelsTransform.GetChild(i).name.Contains ("FL"))
			{
				wheelFL = new Wheel();
				wheelFL.transform = wheelsTransform.GetChild(i);

				if(currentCar!=1)
				{
				// Each wheel gets its own dust copy under Wheels, at the wheel's local x and z
				// with y 0.
				dustParticleSystemObj=Instantiate(Resources.Load ("Particles/WheelDust")) as GameObject;
				wheelFL.dustParticleSystem=dustParticleSystemObj.GetComponent<ParticleSystem>();					
				wheelFL.dustParticleSystem.transform.parent=wheelsTransform.transform;
				wheelFL.dustParticleSystem.transform.localPosition=new Vector3(wheelFL.transform.localPosition.x,0, wheelFL.transform.localPosition.z);
				}
				else
				{
				// Car 1 uses the three-system snow prefab at a fixed offset on the front wheels
				// only; WheelActions touches car 1's particles only on FR and FL wheels.
				dustParticleSystemObj=Instantiate(Resources.Load ("Particles/WheelSnowx3")) as GameObject;
				dustParticleSystemObj.transform.parent=wheelsTransform.transform;
				
				dustParticleSystemObj.transform.localPosition=new Vector3(-1.4f,0,0.75f);
				wheelFL.dustParticleSystem=(dustParticleSystemObj.transform.GetChild(0)).GetComponent<ParticleSystem>();
				wheelFL.dustParticleSystem1=(dustParticleSystemObj.transform.GetChild(1)).GetComponent<ParticleSystem>();
				wheelFL.dustParticleSystem2=(dustParticleSystemObj.transform.GetChild(2)).GetComponent<ParticleSystem>();
				}
			}
			if(wheelsTransform.GetChild(i).name.Contains ("FR"))
			{
				wheelFR = new Wheel();
				wheelFR.transform = wheelsTransform.GetChild(i);
				
				if(currentCar!=1)
				{
				dustParticleSystemObj=Instantiate(Resources.Load ("Particles/WheelDust")) as GameObject;
				wheelFR.dustParticleSystem=dustParticleSystemObj.GetComponent<ParticleSystem>();	
					
				wheelFR.dustParticleSystem.transform.parent=wheelsTransform.transform;
				wheelFR.dustParticleSystem.transform.localPosition=new Vector3(wheelFR.transform.localPosition.x,0, wheelFR.transform.localPosition.z);
				}
				else
				{
				dustParticleSystemObj=Instantiate(Resources.Load ("Particles/WheelSnowx3")) as GameObject;
				dustParticleSystemObj.transform.parent=wheelsTransform.transform;
				
					dustParticleSystemObj.transform.localPosition=new Vector3(1.4f,0,0.75f);

					wheelFR.dustParticleSystem=(dustParticleSystemObj.transform.GetChild(0)).GetComponent<ParticleSystem>();
					wheelFR.dustParticleSystem1=(dustParticleSystemObj.transform.GetChild(1)).GetComponent<ParticleSystem>();
					wheelFR.dustParticleSystem2=(dustParticleSystemObj.transform.GetChild(2)).GetComponent<ParticleSystem>();

				}
			}
			if(wheelsTransform.GetChild(i).name.Contains ("RL"))
			{
				wheelRL = new Wheel();
				wheelRL.transform = wheelsTransform.GetChild(i);

				if(currentCar!=1)
				{
				dustParticleSystemObj=Instantiate(Resources.Load ("Particles/WheelDust")) as GameObject;
				wheelRL.dustParticleSystem=dustParticleSystemObj.GetComponent<ParticleSystem>();	
					
				wheelRL.dustParticleSystem.transform.parent=wheelsTransform.transform;
				wheelRL.dustParticleSystem.transform.localPosition=new Vector3(wheelRL.transform.localPosition.x,0, wheelRL.transform.localPosition.z);
				}
			}
			if(wheelsTransform.GetChild(i).name.Contains ("RR"))
			{
				wheelRR = new Wheel();
				wheelRR.transform = wheelsTransform.GetChild(i);

				if(currentCar!=1)
				{
				dustParticleSystemObj=Instantiate(Resources.Load ("Particles/WheelDust")) as GameObject;
				wheelRR.dustParticleSystem=dustParticleSystemObj.GetComponent<ParticleSystem>();	
					
				wheelRR.dustParticleSystem.transform.parent=wheelsTransform.transform;
					wheelRR.dustParticleSystem.transform.localPosition=new Vector3(wheelRR.transform.localPosition.x,0, wheelRR.transform.localPosition.z);
				}
			}

		}


		for(int i=0;i<wheelsCollider.childCount;i++)
		{
			if(wheelsCollider.GetChild(i).name.Contains ("FL"))
			{
				wheelFL.collider = wheelsCollider.GetChild(i).GetComponent<WheelCollider>();
			}
			if(wheelsCollider.GetChild(i).name.Contains ("FR"))
			{
				wheelFR.collider = wheelsCollider.GetChild(i).GetComponent<WheelCollider>();
			}
			if(wheelsCollider.GetChild(i).name.Contains ("RL"))
			{
				wheelRL.collider = wheelsCollider.GetChild(i).GetComponent<WheelCollider>();
			}
			if(wheelsCollider.GetChild(i).name.Contains ("RR"))
			{
				wheelRR.collider = wheelsCollider.GetChild(i).GetComponent<WheelCollider>();
			}
			if(wheelsCollider.GetChild(i).name.Contains ("MR"))
			{
				// Middle wheels are created here with a null transform; WheelActions never
				// positions or spins them.
				wheelMR = new Wheel();
				wheelMR.transform = null;
				wheelMR.collider = wheelsCollider.GetChild(i).GetComponent<WheelCollider>();
			}
			if(wheelsCollider.GetChild(i).name.Contains ("ML"))
			{
				wheelML = new Wheel();
				wheelML.transform = null;
				wheelML.collider = wheelsCollider.GetChild(i).GetComponent<WheelCollider>();
			}
		}
		// Set last so Move ignores the car until every wheel has its collider.
		gameStart=true;
		carInitialized=true;
		

	}


	/// <summary>
	/// Polls the scene each frame for the suspension animations and plays clip "Take 001" at speed
	/// 0 so WheelActions can set its time by hand. Car 1 needs only the front ones, and
	/// suspensionsReady is set after all required ones are found.
	/// </summary>
	IEnumerator ChangeSuspensionAnimation()
	{
		wheelFL.animation=GameObject.Find("SuspentionFL")?.GetComponent<Animation>();

		while(wheelFL.animation==null)
		{
			wheelFL.animation=GameObject.Find("SuspentionFL")?.GetComponent<Animation>();
			yield return null;
		}
		wheelFL.animation.Play();
		wheelFL.animation["Take 001"].speed=0;


		wheelFR.animation=GameObject.Find("SuspentionFR")?.GetComponent<Animation>();
		while(wheelFR.animation==null)
		{
			wheelFR.animation=GameObject.Find("SuspentionFR")?.GetComponent<Animation>();
			yield return null;
		}
		wheelFR.animation.Play();
		wheelFR.animation["Take 001"].speed=0;



		if(currentCar!=1)
		{
		wheelRL.animation=GameObject.Find("SuspentionRL")?.GetComponent<Animation>();
		while(wheelRL.animation==null)
		{
			wheelRL.animation=GameObject.Find("SuspentionRL")?.GetComponent<Animation>();
			yield return null;
		}
		wheelRL.animation.Play();
		wheelRL.animation["Take 001"].speed=0;

		wheelRR.animation=GameObject.Find("SuspentionRR")?.GetComponent<Animation>();
		while(wheelRR.animation==null)
		{
			wheelRR.animation=GameObject.Find("SuspentionRR")?.GetComponent<Animation>();
			yield return null;
		}
		wheelRR.animation.Play();
		wheelRR.animation["Take 001"].speed=0;
		}

		suspensionsReady=true;
	}

	public override void Move (UserInput _inputReader)
	{	
		
		inputReader = _inputReader;

		
		if(carInitialized&&!LevelController.carDead)
		{
			
	// The suspension lookup is started from Move while suspensionsReady is false; until then
	// WheelActions leaves the animations alone.
	if(!suspensionsReady)
	{
	StartCoroutine(ChangeSuspensionAnimation());
	}	
			// Auto-accelerate forces the up input and skips the base class input handling.
			if(GenericCar.autoAccelerate)
			{
				inputReader.up = true;
			}
			else
			{
				base.Move(_inputReader);
			}

			wheelsOnAir = 0;

			// The brake is timed once a step, for all the wheels together.
			if(inputReader.down&&!GenericCar.autoAccelerate)
				brakeTime+=Time.deltaTime;

			// These run before the stopCar handling below, so the down input forced there is set
			// after this step's torques are applied.
			WheelActions (wheelFL);
			WheelActions (wheelFR);
			WheelActions (wheelRL);
			WheelActions (wheelRR);
			// A four-wheeled car has no middle wheels.
			if (wheelML != null)
				WheelActions (wheelML);
			if (wheelMR != null)
				WheelActions (wheelMR);
			

			if (LevelController.stopCar)
			{
				inputReader.down=true;
				// Zeroing every step keeps brakeTime within one step, so WheelActions takes the
				// quarter-brake stopCar branch instead of reversing after 3 seconds.
				brakeTime=0;
			}
			else
				if(gameStart)
				{
					gameStart=false;
					inputReader.down=false;
				}

			CheckForFlips();

		
				// Airtime counts only while all four visual wheels are off the ground. On landing,
				// a streak longer than the saved record replaces it, and a record of 3 s or more
				// submits the achievement; a 3.2 s jump stores 3.2 and submits.
				if(wheelsOnAir>3)
				{
				tempTimeOnAir+=Time.deltaTime;
				}
				else
				{
				if(gameStatus.savedProperties.timeInAir<tempTimeOnAir)
				{
				gameStatus.savedProperties.timeInAir=tempTimeOnAir;
					if(gameStatus.savedProperties.timeInAir>=3)
					{
					GameManager.Instance.GetAchievementManager().SumbitAchievement(AchievementName.Stay3SecondsInAir);
					}
				}
				tempTimeOnAir=0;
				}
		

			// With at least two wheels airborne, left and right add ±30000 torque about x, or
			// ±100000 when all four are airborne and takeDamage is set; holding both cancels out.
			if(wheelsOnAir > 1 && !GenericCar.autoAccelerate)
			{
				allowTilt = true;
				
				if(allowTilt)
				{
					if(_inputReader.left)
					{	
						 
						if(wheelsOnAir>3 && takeDamage)
						{
							carRigidbody.AddTorque (-100000, 0,0);
						}
						else
						{
							carRigidbody.AddTorque (-30000,0,0);
						}
					}
					
					if(_inputReader.right)
					{
						if(wheelsOnAir>3&& takeDamage)
						{
							carRigidbody.AddTorque (100000, 0,0);
						}
						else
						{
							carRigidbody.AddTorque (30000,0,0);
						}
					}
				}
			}
			else
			{
				allowTilt = false;
			}
			
			carVelocity = carRigidbody.velocity.magnitude;
			// Computed after WheelActions, so the RPM limits there use the previous step's value.
			engine.RPM = CalcEngineRPM ();

			// Clamps the quaternion's z component to −0.5…0.5, not an angle in degrees.
			if (transform.rotation.z > 0.5f)
			{
				newZrotation = 0.5f;
			}
			else if(transform.rotation.z < -0.5f)
			{
				newZrotation = -0.5f;
			}
			else
			{
				newZrotation = transform.rotation.z;
			}
			// Pins the car to x = 0 and zeroes the rotation's y component, keeping motion in the
			// y–z plane.
			transform.position = new Vector3 (0, transform.position.y, transform.position.z);
			transform.rotation = new Quaternion (transform.rotation.x, 0, newZrotation, transform.rotation.w);

			
			
			
			
		}

		
	}
	
	//PRIVATE FUNCTIONS
	private void CheckForFlips()
	{
		
		// Angle of the car seen from LookAt in the y–z plane, 0–360 degrees: straight up along y
		// gives 0, along +z gives 90.
		Vector3 dir =  this.transform.position - pctRef.position;
		float angle = Mathf.Atan2(dir.z, dir.y) * 180 / Mathf.PI;
		if (angle < 0) angle += 360;
		
		// Passing 210–220 arms flip; a later angle above 320 counts a front flip, below 30 a back
		// flip, and either one clears flip.
		if(angle > 210 && angle < 220)
		{
			flip=true;
		}
		if(angle > 80 && angle < 270)
		{
			onAirTargetDetect=true;
		}
		else
		{
			onAirTargetDetect=false;
		}
		if(angle >320  && flip)
		{
			flip=false;
			gameStatus.savedProperties.totalFrontFlip++;
			int tempTotalFrontFlip=gameStatus.savedProperties.totalFrontFlip;
			// Submitted on every counted flip once the total reaches 10, not only at the tenth.
			if(tempTotalFrontFlip>=10)
			{
				GameManager.Instance.GetAchievementManager().SumbitAchievement(AchievementName.FrontFlip10);
			}
			
		}
		if(angle <30  && flip)
		{
			flip=false;

			gameStatus.savedProperties.totalBackFlip++;
			int tempTotalBackFlip=gameStatus.savedProperties.totalBackFlip;
			if(tempTotalBackFlip>=10)
			{
				GameManager.Instance.GetAchievementManager().SumbitAchievement(AchievementName.BackFlip10);
			}
				

		}
	}
	

	
	private float CalcEngineRPM()
	{
		// Mean of the rear colliders' rpm; 200 and 300 give 250.
		return (wheelRL.collider.rpm + wheelRR.collider.rpm)/2.0f;
	}

	/// <summary>
	/// Hook for derived cars, empty here; WheelActions calls it once per wheel.
	/// </summary>
	public virtual void SlowDownCar()
	{

	}

	private void WheelActions(Wheel wheel)
	{
		float driveForce = 0f;
		float brakeForce = 0f;
		float wheelline = 0;
		// Drive torque applies only while up is held and RPM is under maxRPM.
		if (inputReader.up && engine.RPM < engine.maxRPM)
		{
			driveForce = engine.dragForce;
		}
		else
			driveForce = 0;

		SlowDownCar();


		if (inputReader.down&&!GenericCar.autoAccelerate)
		{

			// After more than 3 s of braking the wheel drives backwards at half torque while RPM
			// is above −maxRPM/4, so with maxRPM 800 it stops at −200. Under stopCar it brakes at
			// a quarter with no drive; otherwise it brakes fully while any drive from up stays.
			if(brakeTime>3)
			{
				if(engine.RPM>-(engine.maxRPM/4))
				{
					driveForce=-engine.dragForce/2;
				}
			}
			else
			if(LevelController.stopCar)
			{
				brakeForce=engine.brakeForce/4;
				driveForce=0;
			}
			else
			{
				brakeForce=engine.brakeForce;
			}
		}
		else
		{
			// Releasing the brake resets the timer, so reversing needs another 3 s hold.
			brakeTime=0;
		}

		wheel.collider.motorTorque = driveForce;
		wheel.collider.brakeTorque = brakeForce;

		// Middle wheels get torque only; the ground ray, dust, suspension and spin below need a
		// visual transform.
		if(!wheel.collider.name.Contains("MR")&&!wheel.collider.name.Contains("ML"))
		{
			RaycastHit hit;
			Vector3 colliderCenterPoint = wheel.collider.transform.TransformPoint(wheel.collider.center);
			
			// Casts down from the collider centre over suspensionDistance plus radius. A hit seats
			// the visual wheel one radius above the contact; a miss leaves it at full droop and
			// counts it airborne. wheelline is the centre-to-wheel distance used by the
			// suspension.
			if (Physics.Raycast (colliderCenterPoint, -wheel.collider.transform.up, out hit,wheel.collider.suspensionDistance + wheel.collider.radius))
			{
				wheel.transform.position = hit.point + (wheel.collider.transform.up * wheel.collider.radius);
				
				Debug.DrawLine (wheel.collider.transform.position, hit.point + (wheel.collider.transform.up * wheel.collider.radius) , Color.blue);
				wheelline=Vector3.Distance(colliderCenterPoint, hit.point + (wheel.collider.transform.up * wheel.collider.radius));
				// Dust shows only above 150 rpm, with forward z speed over 10 and outside the
				// title screen.
				if(wheel.collider.rpm>150)
				{
					if(carRigidbody.velocity.z>10&&!isTitleScreen)
					{
						if(currentCar!=1)
						{
						wheel.dustParticleSystem.emissionRate=60;
						}
						else
						{
							if(wheel.transform.gameObject.name.Contains("FR")||wheel.transform.gameObject.name.Contains("FL"))
							{
								
								wheel.dustParticleSystem.emissionRate=100;
								wheel.dustParticleSystem1.emissionRate=20;
								wheel.dustParticleSystem2.emissionRate=50;
							}
						}
					}
					else
					{
						if(currentCar!=1)
						{
						wheel.dustParticleSystem.emissionRate=0;
						}
						else
						{
							if(wheel.transform.gameObject.name.Contains("FR")||wheel.transform.gameObject.name.Contains("FL"))
							{
								wheel.dustParticleSystem.emissionRate=0;
								wheel.dustParticleSystem1.emissionRate=0;
								wheel.dustParticleSystem2.emissionRate=0;
							}
						}
					}
				}
				else
				{
					if(currentCar!=1)
					{
					wheel.dustParticleSystem.emissionRate=0;
					}
					else
					{
						if(wheel.transform.gameObject.name.Contains("FR")||wheel.transform.gameObject.name.Contains("FL"))
						{
							wheel.dustParticleSystem.emissionRate=0;
							wheel.dustParticleSystem1.emissionRate=0;
							wheel.dustParticleSystem2.emissionRate=0;
						}
					}
				}
				wheel.isOnAir = false;
			}
			else
			{
				wheel.transform.position = colliderCenterPoint - (wheel.collider.transform.up * wheel.collider.suspensionDistance);
				Debug.DrawLine (colliderCenterPoint , colliderCenterPoint - (wheel.collider.transform.up * wheel.collider.suspensionDistance), Color.red);
				wheelline=Vector3.Distance(colliderCenterPoint, colliderCenterPoint - (wheel.collider.transform.up * wheel.collider.suspensionDistance) );
				wheel.isOnAir = true;
				

					if(currentCar!=1)
					{
						wheel.dustParticleSystem.emissionRate=0;
					}
					else
					{
						if(wheel.transform.gameObject.name.Contains("FR")||wheel.transform.gameObject.name.Contains("FL"))
						{
							wheel.dustParticleSystem.emissionRate=0;
							wheel.dustParticleSystem1.emissionRate=0;
							wheel.dustParticleSystem2.emissionRate=0;
						}
					}
				
				
				wheelsOnAir++;
			}
			if(currentCar==1)
			{
			if(suspensionsReady)
			{
				if(wheel.transform.gameObject.name.Contains("FR")||wheel.transform.gameObject.name.Contains("FL"))
				{
					// Maps wheelline from 0…suspensionDistance onto 10…0 tenths of the clip: with
					// suspensionDistance 0.4 and wheelline 0.1 the value is 7.5, or 75% of its
					// length; full droop gives the clip start.
					var suspension2=((10-wheelline*10/wheel.collider.suspensionDistance));
					wheel.animation["Take 001"].time=(wheel.animation["Take 001"].length/10)*suspension2;
					
				}
			}
			}
			else
		if(suspensionsReady)
			{
				var suspension=((10-wheelline*10/wheel.collider.suspensionDistance));
			wheel.animation["Take 001"].time=(wheel.animation["Take 001"].length/10)*suspension;
			}


		// Car 1 spins only its front wheels about z, with the sign reversed for FL; other cars
		// spin about x and take the collider's steer angle as yaw.
		if(currentCar==1)
		{
			if(wheel.transform.gameObject.name.Contains("FR"))
			{
				wheel.transform.rotation = wheel.collider.transform.rotation * Quaternion.Euler (0,0, wheel.rotationValue);
				
				wheel.rotationValue += wheel.collider.rpm * 6 * Time.deltaTime;
			}
			else
			if(wheel.transform.gameObject.name.Contains("FL"))
			{
				wheel.transform.rotation = wheel.collider.transform.rotation * Quaternion.Euler (0,0, -wheel.rotationValue);
				
				wheel.rotationValue += wheel.collider.rpm * 6 * Time.deltaTime;
			}

		}
		else
		{
				wheel.transform.rotation = wheel.collider.transform.rotation * Quaternion.Euler (wheel.rotationValue, wheel.collider.steerAngle, 0);
				
				wheel.rotationValue += wheel.collider.rpm * 6 * Time.deltaTime;
			}
			
		}
	}

	
}
