/*
 * Drives an armed truck built on WheelCar, with a minigun turret, a rocket launcher, automatic
 * turret aiming and an on-screen lock-on marker. Start launches a coroutine that waits for the
 * game status, the tween manager and the camera. The coroutine then loads resources and sets up
 * weapons according to gameStatus.currentWeapon: 0 or more gives the right minigun, above 0 adds
 * the left one, and above 1 adds rockets. It ends with SetGun, which sets fireTruckInitialized.
 * From then on, each Move call handles engine sound, firing and cooldowns, picks the nearest
 * target in front of the truck and turns the turret toward it, or returns the turret to rest.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class HummerTruck : WheelCar {

	/// <summary>
	/// Loaded as a prefab and instantiated once. SetGun then parents it to the turret arm and
	/// deactivates it, so it serves as an inactive template whose world rotation follows the arm.
	/// Each minigun shot clones it.
	/// </summary>
	GameObject mainBulletMiniGun;
	public GameObject muzzleFlashMiniGun1, muzzleFlashMiniGun2;
	public GameObject turretBaseZ;
	public GameObject turretArmX;
	public GameObject turretGunRight;
	public GameObject turretGunLeft;
	public GameObject turretGunFront;

	float fireRatePerMinuteFront;
	float fireRatePerMinuteMiniGun;
	float fireRatePerMinuteRocket;
	/// <summary>
	/// Seconds since the last minigun shot. It starts at the full interval (60 / 1000 = 0.06 s) so
	/// that the first ShootBigGun call of a burst fires at once.
	/// </summary>
	float fireTimeFront;
	float fireTimeMiniGun;
	/// <summary>
	/// Rest angles recorded by SetGun before any aiming; HomeTurretPosition lerps back to them.
	/// </summary>
	Vector3 initialPositionTurretBaseZ;
	Vector3 initialPositionTurretArmX;
	float lerpTurretSpeed;
	/// <summary>
	/// Stays false until SetGun runs at the end of InitializeCar, and Move skips all weapon and
	/// turret work until then.
	/// </summary>
	bool fireTruckInitialized;
	Transform rayCastDamageDestination1;
	ITweenAnimation tween;

	GameObject Shell;
	public Transform ShellOuterFront;
	public Transform ShellOuterLeft;
	public Transform ShellOuterRight;
	float ShellLifeTime = 2;
	int ShellOutForce = 300;

	/// <summary>
	/// Index of the next launcher slot to fire. ShootRocket moves it through 0..5 across two
	/// salvos.
	/// </summary>
	int fireSlot;
	List<Transform> fireSlotPosition;
	GameObject Missile;
	public GameObject rocketLauncher;

	Transform collidersForCar;
	bool shootingWasActive;
	bool isShooting;
	/// <summary>
	/// Barrel spin time in seconds. It grows while the fire button is held and decays while
	/// released. Below 0.2 the barrels only spin up, and StopShooting also uses it to seek into the
	/// spin-down clip.
	/// </summary>
	float timp;
	bool rotateUpStart;
	UpgradeCar upgradeCar;
	/// <summary>
	/// Set true only in InitializeCar when currentWeapon &gt; 1, so lower weapon levels never start
	/// ShootRocket. It also stops a second salvo from starting while one is in progress.
	/// </summary>
	bool readyToLaunch;
	GameObject bulletAndShellHolder;
	/// <summary>
	/// Minigun heat, from 0 to about 104, rising and falling at coolDownSpeed per second. Firing
	/// stops once it reaches 100.
	/// </summary>
	float coolDown;
	float coolDownSpeed;
	/// <summary>
	/// Rocket cooldown. It jumps to 100 on a salvo and falls 20 per second, so a new salvo needs 5
	/// seconds.
	/// </summary>
	float coolDownFront;
	float coolDownSpeedFront;

	
	
	/// <summary>
	/// Pitch limits in degrees for the turret arm, checked in MoveTurret.
	/// </summary>
	int turretUpDownMaxAngle = 60;
	int turretUpDownMinAngle = -10;
	
	SpecialSounds engineSound = new SpecialSounds("Engine - Truck");
	SpecialSounds miniGunSound = new SpecialSounds("minigun - rotating");
	SpecialSounds miniGunUpRotate = new SpecialSounds("RotateUp");
	SpecialSounds miniGunDownRotate = new SpecialSounds("RotateDown");
	SpecialSounds bulletMinigunSound = new SpecialSounds("Minigun_Loop");
	
	Camera CurrentCamera;
	
	Texture2D TargetLockedTexture;
	Texture2D SecondTargetLockedTexture;
	Texture2D TargetLifeTexture;
	/// <summary>
	/// Targets must be closer than 70 units and have a direction dot product of at least 0.5 with
	/// the truck's forward, which means within 60 degrees of it.
	/// </summary>
	int DistanceLock = 70;
	float TargetLockDirection = 0.5f;
	float tempTargetMaxLife;
	float tempTargetLife;
	float lifeSize;
	
	bool engineSoundPlayInGame;
	/// <summary>
	/// Counts rockets launched by this instance; the one-level achievement is sent once it reaches
	/// 10.
	/// </summary>
	int specialWeaponShoot;
	
    public override void Start(){
		
		base.Start();
		// Setup runs as a coroutine because the managers and the camera may not exist yet on the
		// first frame.
		StartCoroutine(InitializeCar());
	}

	IEnumerator InitializeCar(){
		coolDown = 0;
		coolDownSpeed = 20;
		coolDownFront = 0;
		coolDownSpeedFront = 20;
		engineSoundPlayInGame = false;
		specialWeaponShoot = 0;
		
		gameStatus = GameManager.Instance.GetGameStatus();
		// Each of these wait loops logs an error and yields one frame per try until its dependency
		// appears.
		while(gameStatus == null){
			Debug.LogError("gameStatus Not Found");
			gameStatus = GameManager.Instance.GetGameStatus();
			yield return null;
		}
		
		// Every spawned bullet and shell is parented under this holder.
		bulletAndShellHolder = new GameObject("BulletAndShellHolder");
		bulletAndShellHolder.transform.position = Vector3.zero;
		
		tween = GameManager.Instance.GetTweenAnimationManager();
		while(tween == null){
			tween = GameManager.Instance.GetTweenAnimationManager();
			Debug.LogError("tween Not Found");
			yield return null;
		}
		
		// GameObject.Find returns null while no camera with this name exists; the loop then waits.
		CurrentCamera = GameObject.Find("Main Camera")?.GetComponent<Camera>();
		
		while(CurrentCamera == null){
			
			CurrentCamera = GameObject.Find("Main Camera")?.GetComponent<Camera>();
			Debug.LogError("CurrentCamera Not Found");
			yield return null;
		}
		
		
		
		engine = new WheelCarProperties(40, 80,300);
		
		
		TargetLockedTexture = Resources.Load("Textures/TargetLock") as Texture2D;
		SecondTargetLockedTexture = Resources.Load("Textures/SecondTargetLock") as Texture2D;
		TargetLifeTexture = Resources.Load("Textures/ObjectLife") as Texture2D;
		
		// The minigun template and its sounds exist only for weapon level 0 or higher, and the
		// sounds only in levels whose name contains "World".
		if(gameStatus.currentWeapon >= 0){
			mainBulletMiniGun = Resources.Load("Bullet/BulletPositionMiniGun") as GameObject;
			mainBulletMiniGun = Instantiate(mainBulletMiniGun) as GameObject;
			
			if(Application.loadedLevelName.Contains("World")){
				GameManager.Instance.GetSoundManager().AddSpecialSound(LevelController.soundsHolder,miniGunSound);
				GameManager.Instance.GetSoundManager().AddSpecialSound(LevelController.soundsHolder,bulletMinigunSound);
				GameManager.Instance.GetSoundManager().AddSpecialSound(LevelController.soundsHolder,miniGunUpRotate);
				GameManager.Instance.GetSoundManager().AddSpecialSound(LevelController.soundsHolder,miniGunDownRotate);

                // With looping off, each Play call sounds the clip once.
                bulletMinigunSound.audioSource.loop = false;
                miniGunUpRotate.audioSource.loop = false;
   				miniGunDownRotate.audioSource.loop = false;

			}
		}

		muzzleFlashMiniGun1.SetActive(false);
		muzzleFlashMiniGun2.SetActive(false);
		
		Shell = Resources.Load("Bullet/Shell") as GameObject;
		
		if(gameStatus.currentWeapon >= 0){
			fireRatePerMinuteMiniGun = 1000;
			fireTimeMiniGun = 60 / fireRatePerMinuteMiniGun;
		}
		
		if(gameStatus.currentWeapon > 1){
			fireSlotPosition = new List<Transform>();
			fireRatePerMinuteRocket = 20;
			readyToLaunch = true;
			fireSlot = 0;
			
			Missile = Resources.Load("Bullet/Rocket") as GameObject;
			
			// Each child of rocketLauncher becomes one slot. The firing cycle uses slots 0 to 5,
			// so the launcher needs at least six children.
			for(int i = 0 ; i < rocketLauncher.transform.childCount ; i++){
				fireSlotPosition.Add(rocketLauncher.transform.GetChild(i).transform);
			}
		}
		
		if(Application.loadedLevelName.Contains("World")){
			GameManager.Instance.GetSoundManager().AddSpecialSound(LevelController.soundsHolder,engineSound);
		}
		
		lerpTurretSpeed = 10;
		
		// Sends the initial zero cooldowns to listeners before any firing happens.
		TriggerCooldownChangedEvent(coolDown);
		TriggerSecondCooldownChangedEvent(coolDownFront);
		
		SetGun();
		
		if(Application.loadedLevelName.Contains("World")){
			engineSoundPlayInGame = true;
		}
	}
	
	/// <summary>
	/// Places the bullet template at the arm's origin with a local z rotation of 90 degrees, so
	/// clones inherit the arm's aim. It is deactivated so the template itself stays idle.
	/// </summary>
	void SetGun(){
		if(gameStatus.currentWeapon >= 0){
			initialPositionTurretBaseZ = turretBaseZ.transform.localEulerAngles;
			initialPositionTurretArmX = turretArmX.transform.localEulerAngles;
			mainBulletMiniGun.transform.parent = turretArmX.transform;
			mainBulletMiniGun.transform.localPosition = Vector3.zero;
			mainBulletMiniGun.transform.localEulerAngles = new Vector3(0,0,90);
			mainBulletMiniGun.SetActive(false);
		}

		fireTruckInitialized = true;
	}

	/// <summary>
	/// Called once per frame while firing after spin-up, and fires at most one shot per frame. For
	/// example, at 60 fps about 0.0167 s is added each frame, so the 0.06 s threshold is passed
	/// every fourth frame, about 15 shots a second per barrel. Resetting to 0 drops any leftover
	/// time.
	/// </summary>
	void ShootBigGun(){
		
		fireTimeMiniGun += Time.deltaTime;
		
		if(fireTimeMiniGun > 60 / fireRatePerMinuteMiniGun){

			if(gameStatus.savedProperties.soundOn){
				bulletMinigunSound.audioSource.Play();
				// Rewinds to the start so that each shot restarts the clip.
				bulletMinigunSound.audioSource.time = 0 ;
				bulletMinigunSound.audioSource.volume = Random.Range(0.5f,0.5f);
			}
			if(gameStatus.currentWeapon >= 0){
				InstantiateBulletMiniGunRight();
				if(gameStatus.currentWeapon > 0){
					InstantiateBulletMiniGunLeft();
				}
				fireTimeMiniGun = 0;
			}
			
			// Ejects a shell per barrel from the shell points with random rotation and 300 units
			// of force. Each shell is destroyed after 2 seconds.
			if(Shell){
				Transform firePosition = transform;
				Transform firePosition2 = transform;
				firePosition = ShellOuterRight;
				firePosition2 = ShellOuterLeft;
				GameObject bullet_shell = (GameObject)Instantiate(Shell, firePosition.position, Random.rotation);
				bullet_shell.transform.SetParent(bulletAndShellHolder.transform);
				Destroy(bullet_shell.gameObject, ShellLifeTime);
				if(bullet_shell.rigidbody){
					bullet_shell.rigidbody.AddForce(firePosition.forward * ShellOutForce);
				}
				if(gameStatus.currentWeapon > 0){
					GameObject bullet_shell2 = (GameObject)Instantiate(Shell, firePosition2.position, Random.rotation);
					bullet_shell2.transform.SetParent(bulletAndShellHolder.transform);
					Destroy(bullet_shell2.gameObject, ShellLifeTime);
					if(bullet_shell2.rigidbody){
						bullet_shell2.rigidbody.AddForce(firePosition2.forward * ShellOutForce);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Counts the bullet in saved properties. Once the total is 5000 or more, the achievement is
	/// submitted again on every call.
	/// </summary>
	void InstantiateBulletMiniGunRight(){
		gameStatus.savedProperties.totalMinigunBullet++;
		
		if(gameStatus.savedProperties.totalMinigunBullet >= 5000){
			GameManager.Instance.GetAchievementManager().SumbitAchievement(AchievementName.Shoot5000Bullet);
		}
		
		// The clone of the inactive template starts inactive. It is parented, activated and then
		// placed at the right muzzle.
		GameObject bullet_fire = Instantiate(mainBulletMiniGun) as GameObject;
		bullet_fire.transform.SetParent(bulletAndShellHolder.transform);
		bullet_fire.SetActive(true);
		
		bullet_fire.transform.position = muzzleFlashMiniGun1.transform.position;
		// Adds a random downward-or-zero pitch of up to 1 degree per bullet for spread.
		bullet_fire.transform.eulerAngles = new Vector3(mainBulletMiniGun.transform.eulerAngles.x + Random.Range(-1f,0f), mainBulletMiniGun.transform.eulerAngles.y, mainBulletMiniGun.transform.eulerAngles.z);
		bullet_fire.GetComponent<Bullet>().enabled = true;
		
		muzzleFlashMiniGun1.SetActive(true);
		// The flash goes off after 0.05 s. At a 0.06 s firing interval, each shot turns it on
		// again.
		Invoke("DisableFlashMiniGunRight",0.05f);
	}

	void InstantiateBulletMiniGunLeft(){
		
		gameStatus.savedProperties.totalMinigunBullet++;
		
		if(gameStatus.savedProperties.totalMinigunBullet >= 5000){
			GameManager.Instance.GetAchievementManager().SumbitAchievement(AchievementName.Shoot5000Bullet);
		}
		
		GameObject bullet_fire = Instantiate(mainBulletMiniGun) as GameObject;
		bullet_fire.transform.SetParent(bulletAndShellHolder.transform);
		bullet_fire.SetActive(true);
		
		bullet_fire.transform.position = muzzleFlashMiniGun2.transform.position;
		bullet_fire.transform.eulerAngles = new Vector3(mainBulletMiniGun.transform.eulerAngles.x + Random.Range(-1f,0f), mainBulletMiniGun.transform.eulerAngles.y, mainBulletMiniGun.transform.eulerAngles.z);
		bullet_fire.GetComponent<Bullet>().enabled = true;

		muzzleFlashMiniGun2.SetActive(true);
		Invoke("DisableFlashMiniGunLeft",0.05f);
	}
	
	//Instantiate Missile Element
	void InstantiateRocket(int fireSlot){
		GameObject missileHolder = (GameObject)Instantiate(Missile);
		
		missileHolder.transform.SetParent(fireSlotPosition[fireSlot]);
		missileHolder.transform.localPosition = Vector3.zero;
		missileHolder.transform.localEulerAngles = new Vector3(0,285,0);
		missileHolder.transform.localScale = new Vector3(2.5f,2.5f,3);
	}
	
	/// <summary>
	/// Refills slots one at a time, 0.3 s apart. The start index comes from the field fireSlot, not
	/// from the parameter. For example, after the first salvo fireSlot is 3, so slots 0, 1 and 2
	/// are refilled. After the second it is 6, so slots 3, 4 and 5 are refilled. The check runs
	/// inside StartCoroutine, before ShootRocket wraps fireSlot to 0.
	/// </summary>
	IEnumerator ReloadRocket(int fireSlots){
		int _fire = 0;
		if(fireSlot > 3){
			_fire = 3 ;
		} else {
			_fire = 0;
		}
		for(int i = _fire ; i < fireSlots; i++){
			
			InstantiateRocket(i);
			yield return new WaitForSeconds(0.3f);
		}
	}
	
	/// <summary>
	/// Updates the counters and achievements, then turns the slot's rocket into a live projectile.
	/// It adds an interpolated Rigidbody with continuous collision detection, enables its collider
	/// and MoverMissile, and activates its first child.
	/// </summary>
	void LaunchRocket(int rocketNumber){
		gameStatus.savedProperties.totalRocketFiered++;
		specialWeaponShoot++;
		
		if(specialWeaponShoot >= 10){
			GameManager.Instance.GetAchievementManager().SumbitAchievement(AchievementName.Shoot10TimesWithSpecialWeaponInOneLevel);
		}
		
		if(gameStatus.savedProperties.totalRocketFiered >= 1000){
			GameManager.Instance.GetAchievementManager().SumbitAchievement(AchievementName.Shoot1000Missle);
		}
		
		GameObject rocket = fireSlotPosition[rocketNumber].GetChild(0).gameObject;
		
		Rigidbody rocketBody = rocket.AddComponent<Rigidbody>();
		rocketBody.interpolation = RigidbodyInterpolation.Interpolate;
		rocketBody.collisionDetectionMode = CollisionDetectionMode.Continuous;
		
		rocket.GetComponent<SphereCollider>().enabled = true;

		rocket.GetComponent<MoverMissile>().enabled = true;
		rocket.transform.GetChild(0).gameObject.SetActive(true);
		
		if(gameStatus.savedProperties.soundOn){
			rocket.audio.Play();
		}
	}
	
	/// <summary>
	/// Fires three consecutive slots 0.3 s apart, then waits 60 / 20 = 3 s before reloading and
	/// re-arming. With six slots, two salvos use 0-2 and 3-5, and fireSlot wraps back to 0 after
	/// the second.
	/// </summary>
	IEnumerator ShootRocket(){
		float timeForSequence = 0.3f;
		
		LaunchRocket(fireSlot);
		yield return new WaitForSeconds(timeForSequence);
		
		fireSlot ++;
		
		LaunchRocket(fireSlot);
		yield return new WaitForSeconds(timeForSequence);
		
		fireSlot ++;
		
		LaunchRocket(fireSlot);
		yield return new WaitForSeconds(60 / fireRatePerMinuteRocket);
		
		fireSlot ++;
		StartCoroutine(ReloadRocket(fireSlot));
		
		if(fireSlot >= 5){
			fireSlot = 0;
		}
		
		readyToLaunch = true;
	}
	
	void DisableFlashMiniGunRight(){
		muzzleFlashMiniGun1.SetActive(false);
	}
	
	void DisableFlashMiniGunLeft(){
		muzzleFlashMiniGun2.SetActive(false);
	}
	
	/// <summary>
	/// Volume is the effects volume plus up to 0.1, and pitch runs from 0.8 to 1.2, both scaled by
	/// RPM / maxRPM. For example, at half of maxRPM the volume is the effects volume plus 0.05 and
	/// the pitch is 1.0. Abs keeps a negative RPM from lowering them.
	/// </summary>
	void EngineSoundController(){
		if(engineSound.audioSource != null){
			float initialVolume = GameManager.Instance.GetSoundManager().GetFxVolume();
			if(gameStatus.savedProperties.soundOn){
				engineSound.audioSource.volume = initialVolume + Mathf.Abs(0.1f / engine.maxRPM * engine.RPM);
				engineSound.audioSource.pitch = 0.8f + Mathf.Abs(0.4f / engine.maxRPM * engine.RPM);
			}
		}
	}

	void FireTruckController(UserInput inputReader){
		// Fire is ignored while GenericCar.autoAccelerate is set, and releasing it runs
		// StopShooting.
		if(inputReader.fire && !GenericCar.autoAccelerate){
			if(coolDown < 100){
				if(gameStatus.currentWeapon >= 0){
			
					shootingWasActive = true;
					timp += Time.deltaTime;
					// During the first 0.2 s the barrels rotate by 50 * timp degrees per frame,
					// speeding up, and the spin-up sound starts once.
					if(timp < 0.2){
						turretGunRight.transform.Rotate(Vector3.right * 50 * timp);
						if(gameStatus.currentWeapon > 0){
							turretGunLeft.transform.Rotate(-Vector3.right * 50 * timp);
						}
						
						if(!rotateUpStart){
							rotateUpStart = true;
							if(gameStatus.savedProperties.soundOn){
								miniGunUpRotate.audioSource.Play();
								miniGunUpRotate.audioSource.volume = Random.Range(0.5f,0.5f);
							}
						}
					}else{
						// Heat rises 20 per second, so a burst from 0 lasts about 5 s. Passing 100
						// adds 4 more, and the next frame takes the StopShooting branch until heat
						// drops below 100.
						coolDown += coolDownSpeed * Time.deltaTime;
						TriggerCooldownChangedEvent(coolDown);
						
						if(coolDown > 100){
							coolDown += 4;
						}
						
						ShootBigGun();
						if(gameStatus.savedProperties.soundOn){
							miniGunSound.audioSource.volume = GameManager.Instance.GetSoundManager().GetFxVolume();
						}
						miniGunUpRotate.audioSource.volume = 0;
				
						turretGunRight.transform.Rotate(-Vector3.right * 50);
						if(gameStatus.currentWeapon > 0){
							turretGunLeft.transform.Rotate(-Vector3.right * 50);
						}
					}
				}
			}else{
				StopShooting();
			}
		}
		else{
			StopShooting();
		}
		
		
		if(inputReader.secondFire && !GenericCar.autoAccelerate){
			// A salvo needs the cooldown to be exactly 0, which StopShootingFront guarantees by
			// clamping. The cooldown is set to 100 even when no salvo can start.
			if(coolDownFront == 0){
				coolDownFront = 100;
				TriggerSecondCooldownChangedEvent(coolDownFront);
				if(readyToLaunch){
					readyToLaunch = false;
					StartCoroutine(ShootRocket());
				}
			}else{
				StopShootingFront();
			}
			
		}else{
			StopShootingFront();
		}
		
		
	}
	

	/// <summary>
	/// Runs every frame the rocket button is released or still cooling, lowering the cooldown by 20
	/// per second down to 0.
	/// </summary>
	void StopShootingFront(){
		coolDownFront -= coolDownSpeedFront * Time.deltaTime;
		TriggerSecondCooldownChangedEvent(coolDownFront);
		if(coolDownFront < 0){
			coolDownFront = 0;
		}
	}
	
	/// <summary>
	/// Runs every frame the minigun is not firing. It lowers the heat by 20 per second down to 0,
	/// and on the first such frame it switches from the spin sounds to the spin-down clip.
	/// </summary>
	void StopShooting(){
		
		coolDown -= coolDownSpeed * Time.deltaTime;
		TriggerCooldownChangedEvent(coolDown);
		
		if(coolDown < 0){
			coolDown = 0;
		}
		
		if(shootingWasActive){
			miniGunUpRotate.audioSource.volume = 0;
			miniGunSound.audioSource.volume = 0;

			//if the gun is shooting reset the down rotation to the actual rotation
			shootingWasActive = false;
			if(timp > 1){
				timp = 1;
			}
			rotateUpStart = false;
			if(gameStatus.savedProperties.soundOn){
				// Starts the spin-down clip timp seconds before its end, so a short spin-up plays
				// only the tail. For example, with timp at 0.5 and a 2 s clip, playback starts at
				// 1.5 s.
				miniGunDownRotate.audioSource.time = miniGunDownRotate.audioSource.clip.length - timp;
				miniGunDownRotate.audioSource.Play();
				miniGunDownRotate.audioSource.volume = Random.Range(0.5f,0.5f);
			}
			
		}
		if(gameStatus.currentWeapon >= 0){
			// timp falls 1 per second, and the barrels keep turning by 50 * timp degrees per
			// frame, so they coast to a stop.
			timp -= Time.deltaTime;
			if(timp < 0){
				timp = 0;
			}
			turretGunRight.transform.Rotate(Vector3.right * 50 * timp);
			if(gameStatus.currentWeapon > 0){
				turretGunLeft.transform.Rotate(-Vector3.right * 50 * timp);
			}
		}
		
		// Resetting the accumulator to the full interval makes the next burst fire on its first
		// ShootBigGun call.
		fireTimeMiniGun = 60 / fireRatePerMinuteMiniGun;
	}
	
	void MoveTurret(){
		if(objectFound && objectForHit != null){
			// Yaw in degrees from an atan2 in the x-z plane. For example, a target straight along
			// +x gives 0, so the base yaw heads to -90.
			float DistanceForCamera = Mathf.Atan2(turretBaseZ.transform.position.z - objectForHit.position.z, objectForHit.position.x - turretBaseZ.transform.position.x) * 180 / Mathf.PI;
			float DistanceForCameraUpDown = Mathf.Atan2(objectForHit.position.z - turretArmX.transform.position.z, turretArmX.transform.position.y - objectForHit.position.y) * 180 / Mathf.PI;
			
			float turretUpDownAngle = turretArmX.transform.localEulerAngles.y;
			float turretLeftRightAngle = turretBaseZ.transform.localEulerAngles.z;
			
			// Pitch to the target, offset by the truck's own x angle minus 90, then wrapped back
			// into the -360 to 360 range before the limit checks.
			float tempDistance = DistanceForCameraUpDown + transform.localEulerAngles.x - 90;
			if(tempDistance < -360){
				tempDistance += 360;
			}
			if(tempDistance > 360){
				tempDistance -= 360;
			}
			
			
			// Angles below the minimum lerp to the minimum. Any angle outside the
			// minimum-to-maximum range also calls HomeTurretPosition, but the arm and base values
			// written after it come from the lerped locals.
			if(tempDistance < this.turretUpDownMinAngle){
				
				turretUpDownAngle = Mathf.LerpAngle(turretUpDownAngle, turretUpDownMinAngle, Time.deltaTime	* lerpTurretSpeed);
			}
			if(tempDistance >= this.turretUpDownMinAngle && tempDistance <= turretUpDownMaxAngle){
				// The lerp factor is deltaTime * 10, which moves the turret about one sixth of the
				// way per frame at 60 fps.
				turretUpDownAngle = Mathf.LerpAngle(turretUpDownAngle, tempDistance, Time.deltaTime	* lerpTurretSpeed);
				
			}else{

				HomeTurretPosition();
			}
			
			turretLeftRightAngle = Mathf.LerpAngle(turretLeftRightAngle, -90 + (DistanceForCamera), Time.deltaTime	* lerpTurretSpeed);
			
			turretBaseZ.transform.localEulerAngles = new Vector3(turretBaseZ.transform.localEulerAngles.x,turretBaseZ.transform.localEulerAngles.y,turretLeftRightAngle);
			// Pitch is kept on the arm's local y axis, and the arm's x and z stay at their rest
			// values.
			turretArmX.transform.localEulerAngles = new Vector3(initialPositionTurretArmX.x,turretUpDownAngle,initialPositionTurretArmX.z);
		}
	}
	
	void FindTarget() {
		if(objectForHit){
			// A held target is dropped once it leaves the 60-degree cone; distance is not checked
			// again. When a target is dropped, objectFound is still true, so the new search waits
			// one frame.
			Vector3 relativePos = (objectForHit.position - transform.position).normalized;
			float flag = Vector3.Dot(relativePos, transform.forward);
			if(flag < TargetLockDirection) {
				objectForHit = null;
			}
		} else {
			objectFound = false;
		}
		
		if(!objectFound && !objectForHit) {
			float nearestTarget = int.MaxValue;
			GameObject[] dynamicObject;
			
			// Searches every object tagged "DynamicObjects" and keeps the nearest one that is
			// inside the cone and closer than 70 units.
			dynamicObject = GameObject.FindGameObjectsWithTag("DynamicObjects");
			
			for(int i = 0; i < dynamicObject.Length; i++) {
				if(dynamicObject[i]) {
					Vector3 relativePos = (dynamicObject[i].transform.position -transform.position).normalized;
					float flag = Vector3.Dot(relativePos, transform.forward);
					float distance = Vector3.Distance(dynamicObject[i].transform.position, transform.position);
					
					if(flag >= TargetLockDirection && DistanceLock > distance) {
						if(nearestTarget > distance) {
							nearestTarget = distance;
							objectForHit = dynamicObject[i].transform;
						}
						objectFound = true;
					}
				}
			}
		}
	}
	
	void OnGUI(){
		if(objectForHit)
			DrawTargetLockon(objectForHit.transform, true);
	}
	
	/// <summary>
	/// Reads life from DamageRocketAuto when the name contains "Rocket", and from TriggerEvent
	/// otherwise. The bar width is 30 * life / maxLife, so 50 of 100 gives 15 pixels.
	/// </summary>
	void DrawTargetLockon(Transform aimtarget, bool locked) {
		
		if(!aimtarget.gameObject.name.Contains("Rocket")){
			tempTargetMaxLife = aimtarget.transform.GetComponent<TriggerEvent>().objectLifeTemp;
			tempTargetLife = aimtarget.transform.GetComponent<TriggerEvent>().objectLife;
			lifeSize = 30 * tempTargetLife / tempTargetMaxLife;
		}else{
			tempTargetMaxLife = aimtarget.transform.GetComponent<DamageRocketAuto>().TempRocketLife;
			tempTargetLife = aimtarget.transform.GetComponent<DamageRocketAuto>().RocketLife;
			lifeSize = 30 * tempTargetLife / tempTargetMaxLife;
		}
		if(CurrentCamera){
			Vector3 relativePos = (aimtarget.position - CurrentCamera.transform.position).normalized;
			float flag = Vector3.Dot(relativePos, CurrentCamera.transform.forward);
			
			// Draws only when the target is within 60 degrees of the camera's forward. Screen y is
			// flipped because GUI coordinates start at the top left, while WorldToScreenPoint
			// starts at the bottom left.
			if(flag > .5f) {
				Vector3 screenPoint = CurrentCamera.WorldToScreenPoint(aimtarget.transform.position);
				if(locked && TargetLockedTexture && SecondTargetLockedTexture) {
					// Targets with a maximum life of 100 or more get the second marker texture.
					if(tempTargetMaxLife >= 100){
						GUI.DrawTexture(new Rect((screenPoint.x -SecondTargetLockedTexture.width/2), (Screen.height - screenPoint.y - SecondTargetLockedTexture.height/2), SecondTargetLockedTexture.width, SecondTargetLockedTexture.height), SecondTargetLockedTexture);
					}else{
						GUI.DrawTexture(new Rect((screenPoint.x -TargetLockedTexture.width/2), (Screen.height - screenPoint.y - TargetLockedTexture.height/2), TargetLockedTexture.width, TargetLockedTexture.height), TargetLockedTexture);
					}
					if(lifeSize > 0){
						GUI.DrawTexture(new Rect((screenPoint.x -TargetLockedTexture.width/2), (Screen.height - screenPoint.y - TargetLockedTexture.height/1.5f), lifeSize, 5), TargetLifeTexture);
					}else{
						GUI.DrawTexture(new Rect((screenPoint.x -TargetLockedTexture.width/2), (Screen.height - screenPoint.y - TargetLockedTexture.height/2), 0, 5), TargetLifeTexture);
					}
				}
			}
		}
	}


    public override void Move(UserInput _inputReader) {
		
		// base.Move runs first, and then the weapon logic, which LevelController.stopCar can
		// suspend.
		base.Move(_inputReader);
		
		if(engineSoundPlayInGame){
			EngineSoundController();
		}
		
		if(fireTruckInitialized && !LevelController.stopCar){
			FireTruckController(_inputReader);
			if(gameStatus.currentWeapon >= 0 && !onAirTargetDetect){
				FindTarget();
				MoveTurret();
			}
		}
        // && binds tighter than ||, so the turret goes home when the truck is set up with a
        // minigun and either no target is found or onAirTargetDetect is set. This check ignores
        // stopCar.
        if(!objectFound && fireTruckInitialized && gameStatus.currentWeapon >= 0 || fireTruckInitialized && gameStatus.currentWeapon >= 0 && onAirTargetDetect){
			HomeTurretPosition();
		}

	}
	
	/// <summary>
	/// Lerps arm pitch and base yaw toward the rest angles recorded in SetGun, using the same
	/// deltaTime * 10 factor as MoveTurret.
	/// </summary>
	public void HomeTurretPosition(){
		
		float _turretUpDownAngle = turretArmX.transform.localEulerAngles.y;
		float _turretLeftRightAngle = turretBaseZ.transform.localEulerAngles.z;
		
		_turretUpDownAngle = Mathf.LerpAngle(_turretUpDownAngle, initialPositionTurretArmX.y, Time.deltaTime	* lerpTurretSpeed);
		_turretLeftRightAngle = Mathf.LerpAngle(_turretLeftRightAngle, initialPositionTurretBaseZ.z, Time.deltaTime	* lerpTurretSpeed);
		
		turretArmX.transform.localEulerAngles = new Vector3(initialPositionTurretArmX.x, _turretUpDownAngle, initialPositionTurretArmX.z);
		turretBaseZ.transform.localEulerAngles = new Vector3(turretBaseZ.transform.localEulerAngles.x,turretBaseZ.transform.localEulerAngles.y, _turretLeftRightAngle);
	}

}
