/*
 * Runs a drill truck on top of WheelCar. Each Move call does the base driving first, then the
 * engine sound and visuals, the minigun and mortar, and the turret aiming. InitializeCar runs as a
 * coroutine. It waits for the game status, the tween manager and the camera, loads bullet
 * templates, textures and sounds, then calls SetGun. SetGun sets fireTruckInitialized, and Move
 * runs no weapon code until then. Firing the minigun raises the static coolDown meter toward 100,
 * and a mortar shot sets coolDownFront to 100, which must drain back to 0. FindTarget picks the
 * nearest tagged object in a forward cone, MoveTurret aims at it, HomeTurretPosition eases the
 * turret back and OnGUI draws the lock marker. gameStatus.currentWeapon above 0 adds the right
 * minigun, and above 1 adds the mortar.
 */
using System.Collections;
using UnityEngine;

public class DrillTruck : WheelCar
{
	/// <summary>
	/// The flash objects also serve as spawn points: bullets take their position (the mortar round
	/// also takes its rotation), and each flash shows for 0.05 s per shot.
	/// </summary>
	public GameObject muzzleFlashFront;
	public GameObject muzzleFlashMiniGun1;
	public GameObject muzzleFlashMiniGun2;
	public GameObject turretBaseZ;
	public GameObject turretArmX;
	public GameObject turretGunFront;
	/// <summary>
	/// Spun and tinted each frame from engine RPM in Move, and by EngineSoundController while the
	/// level has stopped the car.
	/// </summary>
	public GameObject engineToRotate;
	public ParticleSystem engineJet;
	public ParticleSystem screwLeftJet;
	public ParticleSystem screwRightJet;

	/// <summary>
	/// Templates cloned from Resources in InitializeCar and parked inactive on the turret by
	/// SetGun; each shot clones them again, so the templates carry the turret's current aim.
	/// </summary>
	private GameObject mainBulletFront;
	private GameObject mainBulletMiniGun;
	/// <summary>
	/// Shots per minute; the gap in seconds is 60 divided by this, e.g. 60 / 500 = 0.12 s for the
	/// minigun and 60 / 40 = 1.5 s for the mortar.
	/// </summary>
	private float fireRatePerMinuteFront;
	private float fireRatePerMinuteMiniGun;
	/// <summary>
	/// Seconds since the last shot; reset to the full gap while not firing, so the first shot of a
	/// burst leaves at once.
	/// </summary>
	private float fireTimeFront;
	private float fireTimeMiniGun;
	/// <summary>
	/// Local Euler angles captured in SetGun; HomeTurretPosition eases back to these.
	/// </summary>
	private Vector3 initialPositionTurretBaseZ;
	private Vector3 initialPositionTurretArmX;
	/// <summary>
	/// Multiplies Time.deltaTime to form the lerp fraction; at 60 fps 10 / 60 is about 0.17, so
	/// each frame closes about a sixth of the remaining angle.
	/// </summary>
	private float lerpTurretSpeed;

	private bool fireTruckInitialized;

	private Transform rayCastDamageDestination1;

	private ITweenAnimation tween;

	/// <summary>
	/// A target must be closer than 70 units and have a dot product with the truck's forward of at
	/// least 0.5, that is within 60 degrees of straight ahead.
	/// </summary>
	private int DistanceLock = 70;
	private float TargetLockDirection = 0.5f;

	/// <summary>
	/// Each minigun volley spawns a casing at ShellOuterLeft (and ShellOuterRight with the second
	/// barrel), pushes it with ShellOutForce along that point's forward and destroys it after
	/// ShellLifeTime seconds.
	/// </summary>
	private GameObject Shell;
	public Transform ShellOuterLeft;
	public Transform ShellOuterRight;
	private float ShellLifeTime = 2f;
	private int ShellOutForce = 300;

	/// <summary>
	/// Created per truck so every bullet and casing clone is parented under one root at the world
	/// origin.
	/// </summary>
	private GameObject bulletAndShellHolder;

	/// <summary>
	/// Minigun heat, from 0 to just over 100; static, so one value is shared by every DrillTruck.
	/// </summary>
	public static float coolDown;
	private float coolDownSpeed;

	/// <summary>
	/// Jumps to 100 on a mortar shot and drains at 20 per second, so the mortar fires at most about
	/// once every 5 seconds.
	/// </summary>
	private float coolDownFront;
	private float coolDownSpeedFront;

	/// <summary>
	/// Cleared on a mortar shot and set again by ReadyToShootFrontGun at the end of the recoil
	/// tween chain.
	/// </summary>
	private bool frontGunReady = true;

	/// <summary>
	/// Pitch range in degrees that the arm tracks a target within.
	/// </summary>
	private int turretUpDownMaxAngle = 45;
	private int turretUpDownMinAngle = -10;

	private Camera CurrentCamera;
	private Texture2D TargetLockedTexture;
	private Texture2D SecondTargetLockedTexture;
	private Texture2D TargetLifeTexture;
	/// <summary>
	/// Filled per target in DrawTargetLockon; lifeSize is the life bar width in pixels.
	/// </summary>
	float tempTargetMaxLife;
	float tempTargetLife;
	float lifeSize;

	/// <summary>
	/// Becomes true only after setup finishes in a level whose name contains World, the same levels
	/// that get sound sources.
	/// </summary>
	private bool engineSoundPlayInGame = false;

	private SpecialSounds engineSound = new SpecialSounds("Engine - Truck", null);
	private SpecialSounds bulletMinigunSound = new SpecialSounds("Minigun_Loop", null);
	private SpecialSounds bulletMortarSound = new SpecialSounds("cannon", null);

	/// <summary>
	/// Mortar shots in this level; reset in InitializeCar and checked against the ten-shot
	/// achievement.
	/// </summary>
	int specialWeaponShoot = 0;

	public override void Start()
	{
		base.Start();
		// Setup waits on other managers across frames, so it runs as a coroutine instead of inside
		// Start.
		StartCoroutine(InitializeCar());
	}

	IEnumerator InitializeCar()
	{
		coolDown = 0;
		coolDownSpeed = 20;
		coolDownFront = 0;
		coolDownSpeedFront = 20;

		engineSoundPlayInGame = false;

		specialWeaponShoot = 0;

		bulletAndShellHolder = new GameObject("BulletAndShellHolder");
		bulletAndShellHolder.transform.position = Vector3.zero;

		gameStatus = GameManager.Instance.GetGameStatus();

		// Polls once per frame, logging an error each time, until the manager returns a value; the
		// two loops below do the same for the tween manager and the camera.
		while (gameStatus == null)
		{
			Debug.LogError("gameStatus Not Found");
			gameStatus = GameManager.Instance.GetGameStatus();
			yield return null;
		}

		tween = GameManager.Instance.GetTweenAnimationManager();
		while (tween == null)
		{
			tween = GameManager.Instance.GetTweenAnimationManager();
			Debug.LogError("tween Not Found");
			yield return null;
		}

		CurrentCamera = GameObject.Find("Main Camera")?.GetComponent<Camera>();
		while (CurrentCamera == null)
		{
			CurrentCamera = GameObject.Find("Main Camera")?.GetComponent<Camera>();
			Debug.LogError("CurrentCamera Not Found");
			yield return null;
		}

		engine = new WheelCarProperties(40.0f, 80.0f, 300.0f);

		muzzleFlashFront.SetActive(false);
		muzzleFlashMiniGun1.SetActive(false);
		muzzleFlashMiniGun2.SetActive(false);

		// TARGET LOCK ON!
		TargetLockedTexture = Resources.Load("Textures/TargetLock") as Texture2D;
		SecondTargetLockedTexture = Resources.Load("Textures/SecondTargetLock") as Texture2D;
		TargetLifeTexture = Resources.Load("Textures/ObjectLife") as Texture2D;

		//bullet
		mainBulletMiniGun = Resources.Load("Bullet/BulletPositionMiniGun") as GameObject;
		// The loaded prefab is replaced by a scene instance; SetGun parents and hides it, and
		// every shot clones this instance.
		mainBulletMiniGun = (GameObject)Instantiate(mainBulletMiniGun);
		// fire rate
		fireRatePerMinuteMiniGun = 500.0f;
		// Starting at the full gap lets the first trigger pull fire on its first frame.
		fireTimeMiniGun = 60 / fireRatePerMinuteMiniGun;
		//Shell
		Shell = Resources.Load("Bullet/Shell") as GameObject;

		// Weapon levels above 1 add the mortar; its template, sound and fire rate are only set up
		// here.
		if (gameStatus.currentWeapon > 1)
		{
			//bullet
			mainBulletFront = Resources.Load("Bullet/Mortar") as GameObject;
			mainBulletFront = (GameObject)Instantiate(mainBulletFront);

			if (Application.loadedLevelName.Contains("World"))
			{
				GameManager.Instance.GetSoundManager().AddSpecialSound(LevelController.soundsHolder, bulletMortarSound);
				bulletMortarSound.audioSource.loop = false;
			}

			// fire rate
			fireRatePerMinuteFront = 40.0f;
			fireTimeFront = 60 / fireRatePerMinuteFront;
		}
		// turret
		lerpTurretSpeed = 10.0f;

		// engine and minigun sound
		if (Application.loadedLevelName.Contains("World"))
		{
			GameManager.Instance.GetSoundManager().AddSpecialSound(LevelController.soundsHolder, engineSound);
			GameManager.Instance.GetSoundManager().AddSpecialSound(LevelController.soundsHolder, bulletMinigunSound);
			// Looping is off because Play is called again for each volley.
			bulletMinigunSound.audioSource.loop = false;
		}

		// Trigger to UI
		TriggerCooldownChangedEvent(coolDown);
		TriggerSecondCooldownChangedEvent(coolDownFront);

		// Must come after the template loading above, since SetGun parents and deactivates those
		// instances.
		SetGun();

		if (Application.loadedLevelName.Contains("World"))
		{
			engineSoundPlayInGame = true;
		}
	}

	// initial turret gun
	void SetGun()
	{
		// set default 
		initialPositionTurretBaseZ = turretBaseZ.transform.localEulerAngles;
		initialPositionTurretArmX = turretArmX.transform.localEulerAngles;

		// initial 
		mainBulletMiniGun.transform.parent = turretArmX.transform;
		mainBulletMiniGun.transform.localPosition = Vector3.zero;
		// Turns the template 90 degrees about its local z relative to the arm; bullet clones copy
		// its world rotation.
		mainBulletMiniGun.transform.localEulerAngles = new Vector3(0, 0, 90);
		mainBulletMiniGun.SetActive(false);

		if (gameStatus.currentWeapon > 1)
		{
			// initial 
			mainBulletFront.transform.parent = turretGunFront.transform;
			mainBulletFront.transform.localPosition = Vector3.zero;
			mainBulletFront.transform.localEulerAngles = new Vector3(0, 0, 0);
			mainBulletFront.SetActive(false);
		}
		fireTruckInitialized = true;
	}

	void ShootBigGun()
	{
		fireTimeMiniGun += Time.deltaTime;

		// Fires once the accumulated time passes the gap; 0.12 s gives one volley about every 8
		// frames at 60 fps.
		if (fireTimeMiniGun > 60 / fireRatePerMinuteMiniGun)
		{
			if (gameStatus.savedProperties.soundOn)
			{
				bulletMinigunSound.audioSource.Play();
				bulletMinigunSound.audioSource.volume = UnityEngine.Random.Range(0.5f, 0.5f);
			}
			InstantiateBulletMiniGunLeft();

			// Weapon level above 0 adds the right barrel and its second casing.
			if (gameStatus.currentWeapon > 0)
			{
				InstantiateBulletMiniGunRight();
			}
			fireTimeMiniGun = 0;

			// Shell instantiate

			if (Shell)
			{
				Transform transformLeft = transform;
				Transform transformRight = transform;

				transformLeft = ShellOuterLeft;
				transformRight = ShellOuterRight;

				// A random rotation makes each casing tumble differently.
				GameObject _shell = (GameObject)Instantiate(Shell, transformLeft.position, UnityEngine.Random.rotation);
				_shell.transform.SetParent(bulletAndShellHolder.transform);

				Destroy(_shell.gameObject, ShellLifeTime);

				if (_shell.rigidbody)
				{
					// Add some force, it will forward depend on turret gun
					_shell.rigidbody.AddForce((transformLeft.forward * ShellOutForce));
				}

				if (gameStatus.currentWeapon > 0)
				{
					GameObject _shell2 = (GameObject)Instantiate(Shell, transformRight.position, UnityEngine.Random.rotation);
					_shell2.transform.SetParent(bulletAndShellHolder.transform);

					Destroy(_shell2.gameObject, ShellLifeTime);

					if (_shell2.rigidbody)
					{
						_shell2.rigidbody.AddForce((transformRight.forward * ShellOutForce));
					}
				}
			}
		}
	}

	void ShootMortar()
	{
		fireTimeFront += Time.deltaTime;
		// Needs both the 1.5 s gap and frontGunReady, which stays false until the recoil tween
		// chain has run.
		if (fireTimeFront > 60 / fireRatePerMinuteFront && frontGunReady)
		{
			if (gameStatus.savedProperties.soundOn)
			{
				bulletMortarSound.audioSource.Play();
				bulletMortarSound.audioSource.volume = UnityEngine.Random.Range(0.5f, 0.5f);
			}
			frontGunReady = false;
			// Raises the gun 0.2 units over 0.2 s and passes RevertFrontGun and this object to the
			// tween by name; RevertFrontGun in turn names ReadyToShootFrontGun, which sets
			// frontGunReady.
			tween.MakeTween(MoveTween.MoveTo, turretGunFront, turretGunFront.transform.localPosition.x, turretGunFront.transform.localPosition.y + 0.2f, turretGunFront.transform.localPosition.z, 0.2f, iTween.EaseType.easeInExpo, true, "RevertFrontGun", gameObject);
			//firebullet
			InstantiateBulletFront();
			fireTimeFront = 0;
		}
	}

	void RevertFrontGun()
	{
		// Lowers the gun by the same 0.2 units it was raised, with an ease-out curve.
		tween.MakeTween(MoveTween.MoveTo, turretGunFront, turretGunFront.transform.localPosition.x, turretGunFront.transform.localPosition.y - 0.2f, turretGunFront.transform.localPosition.z, 0.2f, iTween.EaseType.easeOutExpo, true, "ReadyToShootFrontGun", gameObject);
	}

	void ReadyToShootFrontGun()
	{
		frontGunReady = true;
	}

	void InstantiateBulletFront()
	{
		gameStatus.savedProperties.totalMortarFiered++;

		// using_mortar .. achieve usingMortar for using mortar 10 times in one level
		specialWeaponShoot++;
		// Once ten mortar shots are reached in this level, the achievement is submitted again on
		// every later shot; the 500 total below works the same way.
		if (specialWeaponShoot >= 10)
		{
			GameManager.Instance.GetAchievementManager().SumbitAchievement(AchievementName.Shoot10TimesWithSpecialWeaponInOneLevel);
		}

		// using_mortar .. achieve usingMortar once the mortar total reaches 500
		if (gameStatus.savedProperties.totalMortarFiered >= 500)
		{
			GameManager.Instance.GetAchievementManager().SumbitAchievement(AchievementName.Shoot500Mortar);
		}

		GameObject bulletFront = Instantiate(mainBulletFront) as GameObject;
		bulletFront.transform.SetParent(bulletAndShellHolder.transform);
		bulletFront.SetActive(true);
		// The mortar round starts at the front flash with that flash's world rotation.
		bulletFront.transform.position = muzzleFlashFront.transform.position;
		bulletFront.transform.eulerAngles = muzzleFlashFront.transform.eulerAngles;
		muzzleFlashFront.SetActive(true);
		Invoke("DisableFlashFront", 0.05f);
	}

	void InstantiateBulletMiniGunRight()
	{
		gameStatus.savedProperties.totalMinigunBullet++;

		// using_bullet .. achieve usingBullet for using bullet 5000 times forever
		if (gameStatus.savedProperties.totalMinigunBullet >= 5000)
		{
			GameManager.Instance.GetAchievementManager().SumbitAchievement(AchievementName.Shoot5000Bullet);
		}

		GameObject bullet = Instantiate(mainBulletMiniGun) as GameObject;
		bullet.transform.SetParent(bulletAndShellHolder.transform);
		bullet.SetActive(true);
		bullet.transform.position = muzzleFlashMiniGun2.transform.position;

		// Copies the template's rotation, which follows turretArmX, and tilts x by a random 0 to
		// -1 degrees for spread.
		bullet.transform.eulerAngles = new Vector3(mainBulletMiniGun.transform.eulerAngles.x + UnityEngine.Random.Range(-1f, 0f), mainBulletMiniGun.transform.eulerAngles.y, mainBulletMiniGun.transform.eulerAngles.z);
		bullet.GetComponent<Bullet>().enabled = true;
		muzzleFlashMiniGun2.SetActive(true);
		Invoke("DisableFlashMiniGunRight", 0.05f);

	}

	void InstantiateBulletMiniGunLeft()
	{
		gameStatus.savedProperties.totalMinigunBullet++;

		// using_bullet .. achieve usingBullet for using bullet 5000 times forever
		if (gameStatus.savedProperties.totalMinigunBullet >= 5000)
		{
			GameManager.Instance.GetAchievementManager().SumbitAchievement(AchievementName.Shoot5000Bullet);
		}

		GameObject bullet = Instantiate(mainBulletMiniGun) as GameObject;
		bullet.transform.SetParent(bulletAndShellHolder.transform);
		bullet.SetActive(true);
		bullet.transform.position = muzzleFlashMiniGun1.transform.position;

		bullet.transform.eulerAngles = new Vector3(mainBulletMiniGun.transform.eulerAngles.x + UnityEngine.Random.Range(-1f, 0f), mainBulletMiniGun.transform.eulerAngles.y, mainBulletMiniGun.transform.eulerAngles.z);
		bullet.GetComponent<Bullet>().enabled = true;
		muzzleFlashMiniGun1.SetActive(true);
		Invoke("DisableFlashMiniGunLeft", 0.05f);
	}

	void DisableFlashFront()
	{
		muzzleFlashFront.SetActive(false);
	}

	void DisableFlashMiniGunRight()
	{
		muzzleFlashMiniGun2.SetActive(false);
	}

	void DisableFlashMiniGunLeft()
	{
		muzzleFlashMiniGun1.SetActive(false);
	}

	void EngineSoundController()
	{

		// While the level stops the car, Move skips its engine visuals, so this keeps the engine
		// turning at the idle rate and the jets at the idle tint.
		if (LevelController.stopCar)
		{
			engineToRotate.transform.Rotate(Vector3.right * 10);
			engineJet.startColor = new Color32(0, 20, 255, 20);
			screwLeftJet.startColor = new Color32(0, 20, 255, 20);
			screwRightJet.startColor = new Color32(0, 20, 255, 20);
		}

		if (engineSound.audioSource != null)
		{
			float finalFxVolume = GameManager.Instance.GetSoundManager().GetFxVolume();

			if (gameStatus.savedProperties.soundOn)
			{
				// Adds up to 0.1 on top of the effects volume and raises pitch from 0.8 toward 1.2
				// with RPM; at half of maxRPM that gives +0.05 volume and pitch 1.0.
				engineSound.audioSource.volume = finalFxVolume + Mathf.Abs(0.1f / engine.maxRPM * engine.RPM);
				engineSound.audioSource.pitch = 0.8f + Mathf.Abs(0.4f / engine.maxRPM * engine.RPM);
			}
		}

	}

	void FireTruckController(UserInput inputReader)
	{
		// overheat...
		if (inputReader.fire && !GenericCar.autoAccelerate)
		{
			if (coolDown < 100)
			{
				coolDown += coolDownSpeed * Time.deltaTime;
				TriggerCooldownChangedEvent(coolDown); // update UI...
				// Crossing 100 adds 4 more: 99 plus 2 gives 101, then 105, which at 20 per second
				// takes about 0.25 s to fall below 100 before firing resumes.
				if (coolDown > 100)
				{
					coolDown = coolDown + 4;
				}
				ShootBigGun();
			}
			else
			{
				StopShooting();
			}
		}
		else
		{
			StopShooting();
		}

		if (inputReader.secondFire && !GenericCar.autoAccelerate)
		{
			// Fires only when the meter has fully drained; it reaches exactly 0 only through the
			// clamp in StopShootingFront.
			if (coolDownFront == 0)
			{
				coolDownFront = 100;
				TriggerSecondCooldownChangedEvent(coolDownFront);
				ShootMortar();
			}
			else
			{
				// While the key stays held the meter still drains, so holding it fires again as
				// soon as it reaches 0.
				StopShootingFront();
			}
		}
		else
		{
			StopShootingFront();
		}
	}

	void StopShootingFront()
	{
		// Drains at coolDownSpeedFront per second, clamped at 0, and resets fireTimeFront so the
		// next ShootMortar call passes its gap check at once.
		coolDownFront -= coolDownSpeedFront * Time.deltaTime;
		TriggerSecondCooldownChangedEvent(coolDownFront);
		if (coolDownFront < 0)
		{
			coolDownFront = 0;
		}
		fireTimeFront = 60 / fireRatePerMinuteFront;
	}

	void StopShooting()
	{
		// Cools the minigun at the rate it heats and resets both shot timers to the full gap, so
		// the next press fires at once.
		coolDown -= coolDownSpeed * Time.deltaTime;
		TriggerCooldownChangedEvent(coolDown); // update UI...
		if (coolDown < 0)
		{
			coolDown = 0;
		}
		fireTimeFront = 60 / fireRatePerMinuteFront;
		fireTimeMiniGun = 60 / fireRatePerMinuteMiniGun;
	}

	void MoveTurret()
	{
		// Aims only while FindTarget holds a target; otherwise Move homes the turret.
		if (objectFound && objectForHit != null)
		{
			// Yaw in degrees from the horizontal x-z offset between base and target; Atan2 returns
			// radians from -PI to PI, and 180 / PI converts them.
			float to = Mathf.Atan2((turretBaseZ.transform.position.z - objectForHit.position.z), (objectForHit.position.x - turretBaseZ.transform.position.x)) * 180 / Mathf.PI;
			float to2 = Mathf.Atan2((objectForHit.position.z - turretArmX.transform.position.z), (turretArmX.transform.position.y - objectForHit.position.y)) * 180 / Mathf.PI;

			float angle2 = turretArmX.transform.localEulerAngles.y;
			float angle = turretBaseZ.transform.localEulerAngles.z;

			// Pitch from the arm-to-target offset plus the body's x tilt, shifted by 90, then
			// brought within ±360 by a single wrap below.
			float RotationUpDown = to2 + transform.localEulerAngles.x - 90;

			if (RotationUpDown < -360)
			{
				RotationUpDown = RotationUpDown + 360;
			}
			if (RotationUpDown > 360)
			{
				RotationUpDown = RotationUpDown - 360;
			}

			// Below -10 the arm eases toward -10, and above 45 it does not track. In both
			// out-of-range cases the else below calls HomeTurretPosition, then the writes at the
			// end set both parts from angle and angle2.
			if (RotationUpDown < turretUpDownMinAngle)
			{
				angle2 = Mathf.LerpAngle(angle2, turretUpDownMinAngle, Time.deltaTime * lerpTurretSpeed);
			}

			if (RotationUpDown >= turretUpDownMinAngle && RotationUpDown <= turretUpDownMaxAngle)
			{
				angle2 = Mathf.LerpAngle(angle2, RotationUpDown, Time.deltaTime * lerpTurretSpeed);
			}

			else
			{
				HomeTurretPosition();
			}
			// The base always follows the target's yaw, offset by -90 degrees.
			angle = Mathf.LerpAngle(angle, -90 + to, Time.deltaTime * lerpTurretSpeed);

			turretBaseZ.transform.localEulerAngles = new Vector3(turretBaseZ.transform.localEulerAngles.x, turretBaseZ.transform.localEulerAngles.y, angle);
			// Only the arm's y angle moves; x and z stay at the values captured in SetGun.
			turretArmX.transform.localEulerAngles = new Vector3(initialPositionTurretArmX.x, angle2, initialPositionTurretArmX.z);
		}
	}

	void FindTarget()
	{
		// A held target is kept regardless of distance and dropped only when it leaves the
		// 60-degree cone. objectFound then stays true until the next call clears it and searches
		// again.
		if (objectForHit)
		{
			Vector3 targetDirection = (objectForHit.position - transform.position).normalized;
			float dotDirection = Vector3.Dot(targetDirection, transform.forward);
			if (dotDirection < TargetLockDirection)
			{
				objectForHit = null;
			}
		}
		else
		{
			objectFound = false;
		}

		if (!objectFound && !objectForHit)
		{
			// Starts the nearest-distance search at int.MaxValue so the first object inside the
			// cone and range always wins.
			float distance = int.MaxValue;
			GameObject[] targets = GameObject.FindGameObjectsWithTag("DynamicObjects");

			for (int i = 0; i < targets.Length; i++)
			{
				if (targets[i])
				{
					Vector3 targetDirection = (targets[i].transform.position - transform.position).normalized;
					float dotDirection = Vector3.Dot(targetDirection, transform.forward);
					float distToTarget = Vector3.Distance(targets[i].transform.position, transform.position);

					if (dotDirection >= TargetLockDirection && DistanceLock > distToTarget)
					{
						if (distance > distToTarget)
						{
							distance = distToTarget;
							objectForHit = targets[i].transform;
						}
						// Set for any match, while objectForHit keeps only the nearest one.
						objectFound = true;
					}
				}
			}
		}
	}

	void OnGUI()
	{
		// Draws the lock marker on every GUI pass while a target is held.
		if (objectForHit)
		{
			DrawTargetLockon(objectForHit.transform, true);
		}
	}

	void DrawTargetLockon(Transform aimtarget, bool locked)
	{
		// Objects whose name contains Rocket keep their life in DamageRocketAuto, all others in
		// TriggerEvent; the bar is 30 pixels at full life, e.g. 25 of 100 gives 7.5.
		if (aimtarget.gameObject.name.Contains("Rocket") == false)
		{
			tempTargetMaxLife = aimtarget.transform.GetComponent<TriggerEvent>().objectLifeTemp;
			tempTargetLife = aimtarget.transform.GetComponent<TriggerEvent>().objectLife;

			lifeSize = 30 * (tempTargetLife / tempTargetMaxLife);
		}
		else
		{
			tempTargetMaxLife = aimtarget.transform.GetComponent<DamageRocketAuto>().TempRocketLife;
			tempTargetLife = aimtarget.transform.GetComponent<DamageRocketAuto>().RocketLife;

			lifeSize = 30 * (tempTargetLife / tempTargetMaxLife);
		}

		if (CurrentCamera)
		{
			Vector3 targetDirection = (aimtarget.position - CurrentCamera.transform.position).normalized;
			float dotDirection = Vector3.Dot(targetDirection, CurrentCamera.transform.forward);
			// Draws only within 60 degrees of the camera's forward, so nothing behind the camera
			// gets a marker.
			if (dotDirection > 0.5f)
			{
				// Screen points start at the bottom left while GUI rects start at the top left,
				// hence Screen.height - pos.y below.
				Vector3 pos = CurrentCamera.WorldToScreenPoint(aimtarget.transform.position);

				if (locked == true && TargetLockedTexture && SecondTargetLockedTexture)
				{
					// Targets with a maximum life of 100 or more get the second marker texture.
					if (tempTargetMaxLife >= 100)
					{
						GUI.DrawTexture(
						new Rect(pos.x - SecondTargetLockedTexture.width / 2, Screen.height - pos.y - SecondTargetLockedTexture.height / 2,
						SecondTargetLockedTexture.width, SecondTargetLockedTexture.height), SecondTargetLockedTexture);
					}
					else
					{
						GUI.DrawTexture(
						new Rect(pos.x - TargetLockedTexture.width / 2, Screen.height - pos.y - TargetLockedTexture.height / 2,
						TargetLockedTexture.width, TargetLockedTexture.height), TargetLockedTexture);
					}

					if (lifeSize > 0)
					{
						// The bar lines up with the marker's left edge and sits above its centre,
						// using height / 1.5 instead of height / 2.
						GUI.DrawTexture(
						new Rect(pos.x - TargetLockedTexture.width / 2, Screen.height - pos.y - TargetLockedTexture.height / 1.5f,
						lifeSize, 5), TargetLifeTexture);
					}
					else
					{
						GUI.DrawTexture(
						new Rect(pos.x - TargetLockedTexture.width / 2, Screen.height - pos.y - TargetLockedTexture.height / 2,
						0, 5), TargetLifeTexture);
					}


				}
			}
		}
	}

	public override void Move(UserInput _inputReader)
	{
		// Base driving runs first, so engine.RPM below is this frame's value.
		base.Move(_inputReader);
		if (engineSoundPlayInGame == true)
		{
			EngineSoundController();
		}
		if (fireTruckInitialized && !LevelController.stopCar)
		{
			// At 20 RPM or less the engine turns a fixed 10 degrees per frame with a faint tint;
			// above that it turns RPM / 4 degrees, and the jets' green and alpha follow RPM /
			// maxRPM.
			if (engine.RPM <= 20)
			{
				engineToRotate.transform.Rotate(Vector3.right * 10);
				engineJet.startColor = new Color32(0, 20, 255, 20);
				screwLeftJet.startColor = new Color32(0, 20, 255, 20);
				screwRightJet.startColor = new Color32(0, 20, 255, 20);
			}
			else
			{
				engineToRotate.transform.Rotate(Vector3.right * engine.RPM / 4);
				engineJet.startColor = new Color(0, engine.RPM / engine.maxRPM, 255, engine.RPM / engine.maxRPM);
				screwLeftJet.startColor = new Color(0, engine.RPM / engine.maxRPM, 255, engine.RPM / engine.maxRPM);
				screwRightJet.startColor = new Color(0, engine.RPM / engine.maxRPM, 255, engine.RPM / engine.maxRPM);
			}

			FireTruckController(_inputReader);
			if (gameStatus.currentWeapon >= 0 && onAirTargetDetect == false)
			{
				FindTarget();
				MoveTurret();       
			}
		}
		// Homes the turret when no target is found, or when the weapon level is above 1 and an air
		// target is detected; unlike the block above, this does not check LevelController.stopCar.
		if ((!objectFound && fireTruckInitialized && gameStatus.currentWeapon >= 0) || (fireTruckInitialized && gameStatus.currentWeapon > 1 && onAirTargetDetect == true))
		{
			HomeTurretPosition();

		}
	}

	public void HomeTurretPosition()
	{
		// Eases the arm's y and the base's z back to the angles saved in SetGun, leaving the other
		// axes as they are.
		float angle = turretArmX.transform.localEulerAngles.y;
		float angle2 = turretBaseZ.transform.localEulerAngles.z;
		angle = Mathf.LerpAngle(angle, initialPositionTurretArmX.y, Time.deltaTime * lerpTurretSpeed);
		angle2 = Mathf.LerpAngle(angle2, initialPositionTurretBaseZ.z, Time.deltaTime * lerpTurretSpeed);
		turretArmX.transform.localEulerAngles = new Vector3(turretArmX.transform.localEulerAngles.x, angle, turretArmX.transform.localEulerAngles.z);
		turretBaseZ.transform.localEulerAngles = new Vector3(turretBaseZ.transform.localEulerAngles.x, turretBaseZ.transform.localEulerAngles.y, angle2);
	}
}
