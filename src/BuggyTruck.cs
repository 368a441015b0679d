/*
 * Adds a target-seeking turret with one or two spinning minigun barrels and, at higher weapon
 * levels, a front shotgun to a WheelCar vehicle. Start runs a coroutine that waits frame by frame
 * for the game status, tween manager and main camera. It then loads bullet, shell and texture
 * resources, registers sounds in levels whose name contains "World", and ends with SetGun, which
 * sets fireTruckInitialized. Each Move call updates engine sound, handles fire input with
 * heat-style cooldowns and barrel spin, and aims the turret at the nearest tagged object ahead or
 * eases it home. OnGUI draws a lock marker and life bar over that target.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using System.Security.Cryptography;


/// <summary>
/// Uses state declared in WheelCar or its bases, not here: gameStatus, engine, objectFound,
/// objectForHit, onAirTargetDetect, drawRocketLock and the two cooldown-changed events.
/// </summary>
public class BuggyTruck : WheelCar {
    #region Private Variables
    // Private GameObjects
    private GameObject mainBulletFront;
    /// <summary>
    /// Holds a scene instance, not the prefab: it is parented under turretBaseZ and kept inactive,
    /// and its world rotation is the aim that every minigun bullet copies.
    /// </summary>
    private GameObject mainBulletMiniGun;

    // Public GameObjects
    public GameObject muzzleFlashFront;
    /// <summary>
    /// Flash objects double as spawn points: bullets start at their positions, with 1 serving the
    /// right barrel and 2 the left.
    /// </summary>
    public GameObject muzzleFlashMiniGun1;
    public GameObject muzzleFlashMiniGun2;
    /// <summary>
    /// Turned on its local Z axis toward the target by MoveTurret; turretArmX carries the pitch in
    /// its local Y angle.
    /// </summary>
    public GameObject turretBaseZ;
    public GameObject turretArmX;
    /// <summary>
    /// The barrels and cogs below are spun by FireTruckController and StopShooting. The left ones
    /// move only when currentWeapon is above 0.
    /// </summary>
    public GameObject turretGunRight;
    public GameObject turretGunLeft;
    public GameObject turretGunFront;
    public GameObject cogMiniGunRight;
    public GameObject cogMiniGunLeft;
    public GameObject cogMiniGunMiddle;
    public GameObject cogMiniGunSmall;

    // Private Floats
    private float fireRatePerMinuteFront;
    /// <summary>
    /// Each gun fires when its fireTime accumulator exceeds 60 / rate seconds; at 1000 rounds a
    /// minute that is 0.06 s.
    /// </summary>
    private float fireRatePerMinuteMiniGun;
    private float fireTimeFront;
    private float fireTimeMiniGun;
    /// <summary>
    /// Cleared when a shotgun blast starts and set again only at the end of the recoil tween chain,
    /// so a blast cannot start mid-recoil.
    /// </summary>
    private bool frontGunReady = true;

    // Private Vectors
    private Vector3 initialPositionTurretBaseZ;
    /// <summary>
    /// Both rest angles are local Euler angles captured in SetGun before the turret moves;
    /// HomeTurretPosition eases back to them.
    /// </summary>
    private Vector3 initialPositionTurretArmX;

    // Turret rotation Variables
    private float lerpTurretSpeed;

    // Private bools
    private bool fireTruckInitialized;

    // Private Ints
    private int DistanceLock = 70;
    // dot product value 0.75=~40degree 0.5 =~60degree
    private float TargetLockDirection = 0.5f;

    // Private transforms
    private Transform rayCastDamageDestination1;

    /// <summary>
    /// Drives the shotgun recoil movement in ShootShootgun and RevertFrontGun.
    /// </summary>
    private ITweenAnimation tween;
    private Transform collidersForCar;

    //Shell variables
    private GameObject Shell;
    public Transform ShellOuterFront;
    public Transform ShellOuterLeft;
    public Transform ShellOuterRight;

    // Shell private variables
    private float ShellLifeTime = 2f;
    /// <summary>
    /// Force along the spawn transform's forward axis applied to each ejected shell, which is
    /// destroyed after ShellLifeTime seconds.
    /// </summary>
    private int ShellOutForce = 300;

    //Shooting private variables
    private bool shootingWasActive;
    private bool isShooting;
    /// <summary>
    /// Spin timer in seconds: it grows while fire is held, and the first 0.2 s is a spin-up in
    /// which no bullets leave. It is capped at 1 on release, then falls by 1 per second, scaling
    /// the coast-down spin and offsetting the wind-down clip.
    /// </summary>
    private float timp;
    /// <summary>
    /// Makes the spin-up clip start only once per press; StopShooting clears it.
    /// </summary>
    private bool rotateUpStart;
    /// <summary>
    /// These sounds get an audio source registered only in levels whose name contains "World".
    /// </summary>
    private SpecialSounds engineSound = new SpecialSounds("Engine - Truck", null);
    private SpecialSounds miniGunSound = new SpecialSounds("minigun - rotating", null);
    private SpecialSounds miniGunUpRotate = new SpecialSounds("RotateUp", null);
    private SpecialSounds miniGunDownRotate = new SpecialSounds("RotateDown", null);
    private SpecialSounds bulletMinigunSound = new SpecialSounds("Minigun_Loop", null);
    private SpecialSounds bulletShotgunSound = new SpecialSounds("shotgun", null);

    // Cooldown to control speed of the firing
    private float coolDown;
    /// <summary>
    /// Both guns change their heat by 20 units per second. At 20 per second, the minigun's 100-unit
    /// limit is reached after 5 s of firing.
    /// </summary>
    private float coolDownSpeed;
    /// <summary>
    /// Jumps to 100 on each shotgun blast and must drain back to exactly 0 before the next one; at
    /// 20 per second that is about 5 s.
    /// </summary>
    private float coolDownFront;
    private float coolDownSpeedFront;

    // Private Holder
    private GameObject bulletAndShellHolder;

    // Target Lock private variables
    private Camera CurrentCamera;
    /// <summary>
    /// TargetLockedTexture marks targets with max life under 100 and SecondTargetLockedTexture
    /// those with 100 or more; TargetLifeTexture is the life bar.
    /// </summary>
    private Texture2D TargetLockedTexture;
    private Texture2D SecondTargetLockedTexture;
    private Texture2D TargetLifeTexture;
    private float tempTargetMaxLife;
    private float tempTargetLife;
    /// <summary>
    /// Life bar width in pixels, 30 at full life.
    /// </summary>
    private float lifeSize;

    // Turret Rotation
    private int turretUpDownMaxAngle = 240;
    /// <summary>
    /// The arm pitch is tracked only while the computed angle lies between 240 (the Max field) and
    /// 280 (the Min field) degrees.
    /// </summary>
    private int turretUpDownMinAngle = 280;

    // Engine sound
    bool engineSoundPlayInGame;

    // Special weapons count for achievments
    private int specialWeaponShoot;
    /// <summary>
    /// Each blast spawns this many pellets. Spread is in hundredths of a unit of offset on the
    /// firing direction, with the vertical and depth axes narrowed to a quarter and a half.
    /// </summary>
    private int numberOfBulletsShootgun = 10;
    private int spreadShootgun = 10;

    // Target Lock texture
    public GameObject rocketLocktexture;
    #endregion

    public override void Start() {
        base.Start();
        // Setup must run as a coroutine because it yields until the managers and camera exist.
        StartCoroutine(InitializeCar());
    }

    /// <summary>
    /// Until SetGun sets fireTruckInitialized at the end, Move does no firing or aiming.
    /// </summary>
    IEnumerator InitializeCar() {
        coolDown = 0;
        coolDownSpeed = 20f;
        coolDownFront = 0;
        coolDownSpeedFront = 20f;
        engineSoundPlayInGame = false;

        // Achievments vars
        specialWeaponShoot = 0;

        // Fire truck vars
        bulletAndShellHolder = new GameObject("BulletAndShellHolder");
        bulletAndShellHolder.transform.position = Vector3.zero;

        // Each wait loop logs an error and retries once per frame until the value appears, so a
        // missing manager stalls setup indefinitely.
        gameStatus = GameManager.Instance.GetGameStatus();
        while (gameStatus == null) {
            Debug.LogError("gameStatus Not Found");
            gameStatus = GameManager.Instance.GetGameStatus();
            yield return null;
        }
        tween = GameManager.Instance.GetTweenAnimationManager();
        while (tween == null) {
            tween = GameManager.Instance.GetTweenAnimationManager();
            Debug.LogError("tween Not Found");
            yield return null;
        }
        CurrentCamera = GameObject.Find("Main Camera")?.GetComponent<Camera>();
        while (CurrentCamera == null) {
            CurrentCamera = GameObject.Find("Main Camera")?.GetComponent<Camera>();
            Debug.LogError("CurrentCamera Not Found");
            yield return null;
        }
        // Replaces the engine settings; EngineSoundController reads maxRPM and RPM from this
        // object.
        engine = new WheelCarProperties(40, 80, 300);
        // Flashes stay hidden except for 0.05 s after each shot.
        muzzleFlashFront.SetActive(false);
        muzzleFlashMiniGun1.SetActive(false);
        muzzleFlashMiniGun2.SetActive(false);
        TargetLockedTexture = Resources.Load("Textures/TargetLock") as Texture2D;
        SecondTargetLockedTexture = Resources.Load("Textures/SecondTargetLock") as Texture2D;
        TargetLifeTexture = Resources.Load("Textures/ObjectLife") as Texture2D;

        // Load gun active adhoc in game
        mainBulletMiniGun = Resources.Load("Bullet/BulletPositionMiniGun") as GameObject;
        // Replaces the prefab reference with a scene instance, which SetGun turns into the
        // inactive aiming template.
        mainBulletMiniGun = Instantiate(mainBulletMiniGun) as GameObject;

        // 400 * 2.5 = 1000 rounds a minute, so 60 / 1000 = 0.06 s. Starting the accumulator at
        // that value lets the first volley after spin-up fire at once.
        fireRatePerMinuteMiniGun = 400 * 2.5f;
        fireTimeMiniGun = 60 / fireRatePerMinuteMiniGun;

        Shell = Resources.Load("Bullet/Shell") as GameObject;

        // The shotgun template, its rate and its sound exist only for currentWeapon 2 and up.
        if(gameStatus.currentWeapon > 1) {
            mainBulletFront = Resources.Load("Bullet/BulletShootGun") as GameObject;
            mainBulletFront = Instantiate(mainBulletFront) as GameObject;

            fireRatePerMinuteFront = 40f;
            // 60 / 40 = 1.5 s. As with the minigun, starting here lets the first blast pass the
            // interval check immediately.
            fireTimeFront = 60 / fireRatePerMinuteFront;
            if(Application.loadedLevelName.Contains("World")) {
                GameManager.Instance.GetSoundManager().AddSpecialSound(LevelController.soundsHolder, bulletShotgunSound);
                // Loop is switched off so each Play gives one shot sound.
                bulletShotgunSound.audioSource.loop = false;
            }
        }

        lerpTurretSpeed = 10;

        if(Application.loadedLevelName.Contains("World")) {
            GameManager.Instance.GetSoundManager().AddSpecialSound(LevelController.soundsHolder, engineSound);
            GameManager.Instance.GetSoundManager().AddSpecialSound(LevelController.soundsHolder, miniGunSound);
            GameManager.Instance.GetSoundManager().AddSpecialSound(LevelController.soundsHolder, bulletMinigunSound);
            GameManager.Instance.GetSoundManager().AddSpecialSound(LevelController.soundsHolder, miniGunUpRotate);
            GameManager.Instance.GetSoundManager().AddSpecialSound(LevelController.soundsHolder, miniGunDownRotate);
            bulletMinigunSound.audioSource.loop = false;
            miniGunUpRotate.audioSource.loop = false;
            miniGunDownRotate.audioSource.loop = false;

        }

        // Sends the starting zero values so cooldown listeners show empty meters.
        TriggerCooldownChangedEvent(coolDown);
        TriggerSecondCooldownChangedEvent(coolDownFront);
        // Must follow the Instantiate calls above, since SetGun reparents those instances.
        SetGun();

        if(Application.loadedLevelName.Contains("World")) {
            engineSoundPlayInGame = true;
        }

    }

    /// <summary>
    /// Captures the turret's rest angles, then parents each bullet template to its turret part so
    /// the template's world rotation follows the aim. The templates are deactivated so they never
    /// act as bullets themselves. Setting fireTruckInitialized last lets Move start firing and
    /// aiming.
    /// </summary>
    void SetGun() {
        initialPositionTurretBaseZ = turretBaseZ.transform.localEulerAngles;
        initialPositionTurretArmX = turretArmX.transform.localEulerAngles;

        mainBulletMiniGun.transform.parent = turretBaseZ.transform;
        mainBulletMiniGun.transform.localPosition = Vector3.zero;
        // A 90-degree local Z turn lines the template up with the barrels; bullets copy its world
        // angles.
        mainBulletMiniGun.transform.localEulerAngles = new Vector3(0, 0, 90);
        mainBulletMiniGun.SetActive(false);

        if(gameStatus.currentWeapon > 1) {
            mainBulletFront.transform.parent = turretGunFront.transform;
            mainBulletFront.transform.localPosition = Vector3.zero;
            mainBulletFront.transform.localEulerAngles = new Vector3(0, 0, 0);
            mainBulletFront.SetActive(false);
        }

        fireTruckInitialized = true;
    }

    /// <summary>
    /// Runs once per frame while the minigun is past spin-up and under the heat limit, firing at
    /// most one volley per frame. At 60 fps the accumulator restarts at 0 and passes 0.06 after 4
    /// frames (0.067 s), so about 15 volleys a second come out rather than 16.7.
    /// </summary>
    void ShootBigGun() {
        fireTimeMiniGun += Time.deltaTime;

        if(fireTimeMiniGun > 60 / fireRatePerMinuteMiniGun) {
            if(gameStatus.savedProperties.soundOn) {
                bulletMinigunSound.audioSource.Play();
                // Range(0.5f, 0.5f) always gives 0.5.
                bulletMinigunSound.audioSource.volume = UnityEngine.Random.Range(0.5f, 0.5f);
            }
            InstantiateBulletMiniGunRight();
            if(gameStatus.currentWeapon > 0) {
                InstantiateBulletMiniGunLeft();
            }
            // Reset to 0, not reduced by the interval, so the leftover time of each frame is lost.
            fireTimeMiniGun = 0;

            //Shell spawns
            if(Shell) {
                Transform ShellSpawnPositionRight = transform;
                Transform ShellSpawnPositionLeft = transform;

                ShellSpawnPositionRight = ShellOuterRight;
                ShellSpawnPositionLeft = ShellOuterLeft;
                // Shells spawn with a random rotation under the shared holder and are scheduled
                // for destruction right away.
                GameObject Shell1 = (GameObject)Instantiate(Shell, ShellSpawnPositionRight.position, UnityEngine.Random.rotation);
                Shell1.transform.SetParent(bulletAndShellHolder.transform);
                Destroy(Shell1.gameObject, ShellLifeTime);

                if(Shell1.rigidbody) {
                    Shell1.rigidbody.AddForce(ShellSpawnPositionRight.forward * ShellOutForce);
                }
                if (gameStatus.currentWeapon > 0) {
                    GameObject Shell2 = (GameObject)Instantiate(Shell, ShellSpawnPositionLeft.position, UnityEngine.Random.rotation);
                    Shell2.transform.SetParent(bulletAndShellHolder.transform);
                    Destroy(Shell2.gameObject, ShellLifeTime);

                    if (Shell2.rigidbody) {
                        Shell2.rigidbody.AddForce(ShellSpawnPositionLeft.forward * ShellOutForce);
                    }
                }
                
            }
        }
    }

    /// <summary>
    /// Called only on the frame a shotgun blast is allowed. If frontGunReady is still false from an
    /// unfinished recoil, no pellets leave, but the shell below is still ejected.
    /// </summary>
    void ShootShootgun() {
        fireTimeFront += Time.deltaTime;

        if(fireTimeFront > 60 / fireRatePerMinuteFront) {
            if(frontGunReady) {
                if(gameStatus.savedProperties.soundOn) {
                    bulletShotgunSound.audioSource.Play();
                    bulletShotgunSound.audioSource.volume = UnityEngine.Random.Range(0.5f, 0.5f);
                }
                frontGunReady = false;
                // Pulls the gun 0.2 back along local Z over 0.2 s. RevertFrontGun is passed as the
                // method to run on this object afterwards, and its tween passes
                // ReadyToShootFrontGun, so the chain ends with frontGunReady true again.
                tween.MakeTween(MoveTween.MoveTo, turretGunFront, turretGunFront.transform.localPosition.x, turretGunFront.transform.localPosition.y, turretGunFront.transform.localPosition.z - 0.2f, 0.2f, iTween.EaseType.easeInExpo, true, "RevertFrontGun", this.gameObject, 0f, string.Empty);
                InstantiateBulletFront();
                fireTimeFront = 0;
            }
            
            //Shell spawns

            if(Shell) {
                Transform ShellSpawnPositionFront = transform;

                ShellSpawnPositionFront = ShellOuterFront;
                GameObject Shell1 = (GameObject)Instantiate(Shell, ShellSpawnPositionFront.position, UnityEngine.Random.rotation);
                Shell1.transform.SetParent(bulletAndShellHolder.transform);
                Destroy(Shell1.gameObject, ShellLifeTime);

                if(Shell1.rigidbody) {
                    Shell1.rigidbody.AddForce(ShellSpawnPositionFront.forward * ShellOutForce);
                }
            }
        }
    }

    /// <summary>
    /// Second half of the recoil: returns the gun 0.2 forward with an ease-out, then names
    /// ReadyToShootFrontGun to re-arm it.
    /// </summary>
    void RevertFrontGun() {
        tween.MakeTween(MoveTween.MoveTo, turretGunFront, turretGunFront.transform.localPosition.x, turretGunFront.transform.localPosition.y, turretGunFront.transform.localPosition.z + 0.2f, 0.2f, iTween.EaseType.easeOutExpo, true, "ReadyToShootFrontGun", this.gameObject, 0f, string.Empty);
    }

    void ReadyToShootFrontGun() {
        frontGunReady = true;
    }

    /// <summary>
    /// Counts achievements, then spawns numberOfBulletsShootgun pellets. They are aimed along the
    /// truck's own forward axis, not the turret's, with a random offset each. The 10-blast
    /// achievement is submitted on every blast from the tenth onward, and the 1000-bullet one on
    /// every blast once the saved total reaches it.
    /// </summary>
    void InstantiateBulletFront() {
        // Achievments
        gameStatus.savedProperties.totalShotgunBullet++;
        specialWeaponShoot++;
        if(specialWeaponShoot >= 10) {
            // Shoot 10 times with special weapon in one level
            GameManager.Instance.GetAchievementManager().SumbitAchievement(AchievementName.Shoot10TimesWithSpecialWeaponInOneLevel);
        }
        if(gameStatus.savedProperties.totalShotgunBullet >= 1000) {
            GameManager.Instance.GetAchievementManager().SumbitAchievement(AchievementName.Shoot1000ShotgunBullet);
        }


        for(int i = 0; i < numberOfBulletsShootgun; i++) {
            // Random.Range with ints excludes the max. With spread 10: x in -10..9, y in -2..1 (10
            // / 4 is 2 in integer division), z in -5..4. Dividing by 100 gives offsets up to 0.1
            // added to the unit forward vector.
            Vector3 randomSpreadFactor = new Vector3(UnityEngine.Random.Range(-spreadShootgun, spreadShootgun), UnityEngine.Random.Range(-spreadShootgun / 4, spreadShootgun / 4), UnityEngine.Random.Range(-spreadShootgun / 2, spreadShootgun / 2)) / 100;
            Vector3 spreadPattern = transform.forward + randomSpreadFactor;
            GameObject gameObject = Instantiate(mainBulletFront)as GameObject;
            gameObject.transform.SetParent(bulletAndShellHolder.transform);
            gameObject.SetActive(true);
            gameObject.transform.position = muzzleFlashFront.transform.position;
            // Angles are zeroed before forward is set, so every pellet starts from the same
            // orientation.
            gameObject.transform.eulerAngles = Vector3.zero;
            gameObject.transform.forward = spreadPattern;
        }

        muzzleFlashFront.SetActive(true);
        // Invoke calls by method name, so renaming DisableFlashFront silently stops the flash from
        // turning off.
        this.Invoke("DisableFlashFront", 0.05f);

        

    }

    /// <summary>
    /// Adds to the saved minigun total, submitting the 5000-bullet achievement on every shot once
    /// reached. It spawns a clone of the aiming template at the right flash, copying the template's
    /// world angles with pitch jitter, and shows the flash for 0.05 s.
    /// </summary>
    void InstantiateBulletMiniGunRight() {
        // Achievments
        gameStatus.savedProperties.totalMinigunBullet++;
        if(gameStatus.savedProperties.totalMinigunBullet >= 5000) {
            GameManager.Instance.GetAchievementManager().SumbitAchievement(AchievementName.Shoot5000Bullet);
        }
        GameObject gameObject = Instantiate(mainBulletMiniGun)as GameObject;
        gameObject.transform.SetParent(bulletAndShellHolder.transform);
        gameObject.SetActive(true);
        gameObject.transform.position = muzzleFlashMiniGun1.transform.position;
        // Adds a random downward-or-zero pitch of up to 1 degree per bullet for spread.
        gameObject.transform.eulerAngles = new Vector3(mainBulletMiniGun.transform.eulerAngles.x + UnityEngine.Random.Range(-1f, 0f), mainBulletMiniGun.transform.eulerAngles.y, mainBulletMiniGun.transform.eulerAngles.z);
        
        gameObject.GetComponent<Bullet>().enabled = true;
        muzzleFlashMiniGun1.SetActive(true);
        this.Invoke("DisableFlashMiniGunRight", 0.05f);

        

    }
    /// <summary>
    /// Mirror of the right barrel, spawning at muzzleFlashMiniGun2; ShootBigGun calls it only when
    /// currentWeapon is above 0.
    /// </summary>
    void InstantiateBulletMiniGunLeft() {
        // Achievments
        gameStatus.savedProperties.totalMinigunBullet++;
        if (gameStatus.savedProperties.totalMinigunBullet >= 5000) {
            GameManager.Instance.GetAchievementManager().SumbitAchievement(AchievementName.Shoot5000Bullet);
        }
        GameObject gameObject = Instantiate(mainBulletMiniGun) as GameObject;
        gameObject.transform.SetParent(bulletAndShellHolder.transform);
        gameObject.SetActive(true);
        gameObject.transform.position = muzzleFlashMiniGun2.transform.position;
        gameObject.transform.eulerAngles = new Vector3(mainBulletMiniGun.transform.eulerAngles.x + UnityEngine.Random.Range(-1f, 0f), mainBulletMiniGun.transform.eulerAngles.y, mainBulletMiniGun.transform.eulerAngles.z);

        gameObject.GetComponent<Bullet>().enabled = true;
        muzzleFlashMiniGun2.SetActive(true);
        this.Invoke("DisableFlashMiniGunLeft", 0.05f);
    }

    /// <summary>
    /// The three Disable methods are reached only through Invoke by name, 0.05 s after a shot.
    /// </summary>
    void DisableFlashFront() {
        muzzleFlashFront.SetActive(false);
    }

    void DisableFlashMiniGunRight(){
        muzzleFlashMiniGun1.SetActive(false);
    }
    void DisableFlashMiniGunLeft()
    {
        muzzleFlashMiniGun2.SetActive(false);
    }

    /// <summary>
    /// Engine volume is the effects volume plus up to 0.1, and pitch runs from 0.8 up to 1.2, both
    /// scaled by RPM / maxRPM. Half of maxRPM gives pitch 1.0 and fxVolume + 0.05. Abs makes
    /// negative RPM raise them the same way.
    /// </summary>
    void EngineSoundController() {
        if(engineSound.audioSource != null) {
            float fxVolume = GameManager.Instance.GetSoundManager().GetFxVolume();
            if(gameStatus.savedProperties.soundOn) {
                engineSound.audioSource.volume = (fxVolume + (Mathf.Abs(0.1f / engine.maxRPM * (engine.RPM))));
                engineSound.audioSource.pitch = 0.8f + (Mathf.Abs(0.4f / engine.maxRPM * (engine.RPM)));
            }
        }
    }
    #region Truck Customization
    /// <summary>
    /// Runs every frame once initialized, handling the minigun first and the shotgun second. Any
    /// frame without a shot goes through StopShooting or StopShootingFront, which drain heat and
    /// reset firing timers. Both guns are blocked while GenericCar.autoAccelerate is set.
    /// </summary>
    void FireTruckController(UserInput inputReader) {
        if(inputReader.fire && !GenericCar.autoAccelerate) {
            // Check if we're able to shoot
            if(coolDown < 100f) {
                shootingWasActive = true;
                timp += Time.deltaTime;
                // Spin-up phase: barrels and cogs turn by an amount scaled by timp each frame, and
                // no bullets are fired yet.
                if(timp < 0.2) {
                    cogMiniGunRight.transform.Rotate(Vector3.right * 30 * timp);
                    cogMiniGunMiddle.transform.Rotate(-Vector3.right * 30 * timp);
                    cogMiniGunSmall.transform.Rotate(Vector3.right * 30 * timp);
                    turretGunRight.transform.Rotate(Vector3.right * 50 * timp);
                    if (gameStatus.currentWeapon > 0) {
                        turretGunLeft.transform.Rotate(-Vector3.right * 50 * timp);
                        cogMiniGunLeft.transform.Rotate(Vector3.right * 30 * timp);
                    }
                    if(!rotateUpStart) {
                        rotateUpStart = true;
                        if(gameStatus.savedProperties.soundOn) {
                            miniGunUpRotate.audioSource.Play();
                            miniGunUpRotate.audioSource.volume = UnityEngine.Random.Range(0.5f, 0.5f);
                        }
                    }
                }
                else {
                    coolDown += coolDownSpeed * Time.deltaTime;
                    TriggerCooldownChangedEvent(coolDown);
                    if(coolDown > 100) {
                        // Crossing 100 adds 4 more units, which lengthens the drain before the gun
                        // can fire again.
                        coolDown = (coolDown + (4 * 1));
                    }
                    ShootBigGun();
                    if(gameStatus.savedProperties.soundOn) {
                        miniGunSound.audioSource.volume = GameManager.Instance.GetSoundManager().GetFxVolume();
                    }
                    // Silences the spin-up clip once real firing begins.
                    miniGunUpRotate.audioSource.volume = 0f;

                    // At full speed the barrels turn a fixed 50 degrees and the cogs 30 degrees
                    // per frame, so spin speed follows frame rate.
                    turretGunRight.transform.Rotate(Vector3.right * 50);
                    cogMiniGunRight.transform.Rotate(Vector3.right * 30);
                    cogMiniGunMiddle.transform.Rotate(-Vector3.right * 30);
                    cogMiniGunSmall.transform.Rotate(Vector3.right * 30);

                    if (gameStatus.currentWeapon > 0) {
                        turretGunLeft.transform.Rotate(-Vector3.right * 50);
                        cogMiniGunLeft.transform.Rotate(Vector3.right * 30);
                    }

                }
            }
            else {
                StopShooting();
            }
        }
        else {
            StopShooting();
        }

        if (inputReader.secondFire && !GenericCar.autoAccelerate) {
            // A blast is allowed only when the front cooldown has fully drained to 0. The cooldown
            // is set to 100 first, so the next frame takes the StopShootingFront path.
            if (coolDownFront == 0) {
                coolDownFront = 100;
                TriggerSecondCooldownChangedEvent(coolDownFront);
                ShootShootgun();
            } else {
                StopShootingFront();
            }
        } else {
            StopShootingFront();
        }

    }

    /// <summary>
    /// Runs on every frame without a blast: drains the front cooldown and clamps it at 0. The event
    /// is sent before the clamp, so listeners can see a slightly negative value. Resetting
    /// fireTimeFront to the full interval makes the next ShootShootgun pass its time check
    /// immediately.
    /// </summary>
    void StopShootingFront() {


        coolDownFront -= coolDownSpeedFront * Time.deltaTime;
        TriggerSecondCooldownChangedEvent(coolDownFront);
        if(coolDownFront < 0f){
            coolDownFront = 0;
        }
        fireTimeFront = 60 / fireRatePerMinuteFront;

    }

    /// <summary>
    /// Runs every frame fire is not producing minigun shots: drains heat, plays the wind-down once
    /// per release, and lets the barrels coast to a stop. It ends by re-arming the volley timer so
    /// the next burst fires at once.
    /// </summary>
    void StopShooting() {

        coolDown -= coolDownSpeed * Time.deltaTime;
        TriggerCooldownChangedEvent(coolDown);
        if(coolDown < 0) {
            coolDown = 0;
        }


        if(shootingWasActive) {
            miniGunUpRotate.audioSource.volume = 0f;
            miniGunSound.audioSource.volume = 0f;
            shootingWasActive = false;
            if(timp > 1) {
                timp = 1f;
            }
            rotateUpStart = false;
            if(gameStatus.savedProperties.soundOn) {
                // Starts the wind-down clip timp seconds before its end, so a longer spin plays
                // more of it: a 0.5 s hold plays the last 0.5 s, and any hold over 1 s plays the
                // last 1 s.
                miniGunDownRotate.audioSource.time = (miniGunDownRotate.audioSource.clip.length - timp);
                miniGunDownRotate.audioSource.Play();
                miniGunDownRotate.audioSource.volume = UnityEngine.Random.Range(0.5f, 0.5f);
            }
        }
        // Coast-down: timp falls by 1 per second to 0, and rotation per frame shrinks with it.
        if (gameStatus.currentWeapon >= 0) {
            timp -= Time.deltaTime;
            if (timp < 0) {
                timp = 0f;
            }
            turretGunRight.transform.Rotate(Vector3.right * 50 * timp);
            cogMiniGunRight.transform.Rotate(Vector3.right * 30 * timp);
            cogMiniGunMiddle.transform.Rotate(-Vector3.right * 30 * timp);
            cogMiniGunSmall.transform.Rotate(Vector3.right * 30 * timp);

            if (gameStatus.currentWeapon > 0) {
                turretGunLeft.transform.Rotate(-Vector3.right * 50 * timp);
                cogMiniGunLeft.transform.Rotate(Vector3.right * 30 * timp);
            }

        }
        fireTimeMiniGun = 60 / fireRatePerMinuteMiniGun;

    }
    #endregion
    #region Turret Customization

    /// <summary>
    /// Works only while a target is held. Yaw comes from Atan2 of the world-space Z and X gaps; a
    /// target straight along +X gives 0 degrees and a local Z goal of 90. Pitch comes from Atan2 of
    /// the Z and Y gaps, relative to the truck's local X angle. Both are eased with LerpAngle at
    /// lerpTurretSpeed.
    /// </summary>
    void MoveTurret() {
        if(objectFound && objectForHit != null) {
            float angle = 0;
            float angleForUpDown = 0;

            angle = Mathf.Atan2(turretBaseZ.transform.position.z - objectForHit.position.z, objectForHit.position.x - turretBaseZ.transform.position.x) * 180 / Mathf.PI;
            angleForUpDown = Mathf.Atan2(turretArmX.transform.position.z - objectForHit.position.z, turretArmX.transform.position.y - objectForHit.position.y) * 180 / Mathf.PI;

            float currentYUpDown = turretArmX.transform.localEulerAngles.y;
            float currentZrotation = turretBaseZ.transform.localEulerAngles.z;

            float TurretUp = angleForUpDown - transform.localEulerAngles.x;

            // Folds TurretUp into 0..360: for example, -100 with a truck X angle of 10 gives -110,
            // then 250, which is inside the 240..280 window and tracked.
            if(TurretUp < -360)
                TurretUp += 360;
            if(TurretUp > 360)
                TurretUp -= 360;
            if(TurretUp < 0)
                TurretUp += 360;

            if(TurretUp > turretUpDownMinAngle) {
                currentYUpDown = Mathf.LerpAngle(currentYUpDown, turretUpDownMinAngle, Time.deltaTime * lerpTurretSpeed);
            }
            if(TurretUp <= turretUpDownMinAngle && TurretUp >= turretUpDownMaxAngle) {
                currentYUpDown = Mathf.LerpAngle(currentYUpDown, TurretUp, Time.deltaTime * lerpTurretSpeed);
            }
            else {
                // Outside the pitch window the turret is sent home.
                HomeTurretPosition();
            }
            currentZrotation = Mathf.LerpAngle(currentZrotation, 90 + angle, Time.deltaTime * lerpTurretSpeed);


            turretBaseZ.transform.localEulerAngles = new Vector3(turretBaseZ.transform.localEulerAngles.x, turretBaseZ.transform.localEulerAngles.y, currentZrotation);
            // Only the arm's Y angle changes; X and Z stay at the captured rest values.
            turretArmX.transform.localEulerAngles = new Vector3(initialPositionTurretArmX.x, currentYUpDown, initialPositionTurretArmX.z);
        }
    }

    /// <summary>
    /// Keeps the current target while it stays within about 60 degrees of the truck's forward axis
    /// (dot at least 0.5); its distance is not rechecked. Dropping it leaves objectFound true for
    /// one frame, so a rescan happens on the next call.
    /// </summary>
    void FindTarget() {
        if(objectForHit) {
            Vector3 otherDir = (objectForHit.position - transform.position).normalized;
            float dot = Vector3.Dot(otherDir, transform.forward);

            if(dot < TargetLockDirection) {
                objectForHit = null;
            }
        }
        else {
            objectFound = false;
        }
        if(!objectFound && !objectForHit) {
            // Starts at int.MaxValue so the first candidate inside the lock range always wins.
            float distance = int.MaxValue;

            // Scans every object tagged DynamicObjects and keeps the nearest one that lies both in
            // the forward cone and closer than DistanceLock (70).
            GameObject[] objects = GameObject.FindGameObjectsWithTag("DynamicObjects");
            for(int i = 0; i < objects.Length; i++) {
                if(objects[i]) {
                    Vector3 otherDir = (objects[i].transform.position - transform.position).normalized;
                    float dot = Vector3.Dot(otherDir, transform.forward);
                    float otherDist = Vector3.Distance(objects[i].transform.position, transform.position);

                    if(dot >= TargetLockDirection) {
                        if(DistanceLock > otherDist) {
                            if(distance > otherDist) {
                                distance = otherDist;
                                objectForHit = objects[i].transform;
                            }
                            objectFound = true;
                        }
                    }
                }
            }
        }
    }


    /// <summary>
    /// Unity may call OnGUI several times per frame, so the marker is redrawn on each GUI event.
    /// </summary>
    void OnGUI() {
        if(objectForHit) {
            DrawTargetLockon(objectForHit.transform, true);
        }
    }
    void DrawRocketLockon() {
        if(drawRocketLock) {
            GUI.DrawTexture(new Rect(100, 100, TargetLockedTexture.width, TargetLockedTexture.height), TargetLockedTexture);
        }
    }
    /// <summary>
    /// Reads life from TriggerEvent, or from DamageRocketAuto when the target's name contains
    /// "Rocket". Life 25 of a maximum 50 gives a 15-pixel bar. Drawing happens only when the target
    /// is within about 60 degrees of the camera's view direction.
    /// </summary>
    void DrawTargetLockon(Transform aimtarget, bool locked) {
        if(!aimtarget.gameObject.name.Contains("Rocket")) {
            tempTargetMaxLife = aimtarget.transform.GetComponent<TriggerEvent>().objectLifeTemp;
            tempTargetLife = aimtarget.transform.GetComponent<TriggerEvent>().objectLife;
            lifeSize = (30 * tempTargetLife) / tempTargetMaxLife;

        }
        else {
            tempTargetMaxLife = aimtarget.transform.GetComponent<DamageRocketAuto>().TempRocketLife;
            tempTargetLife = aimtarget.transform.GetComponent<DamageRocketAuto>().RocketLife;
            lifeSize = (30 * tempTargetLife) / tempTargetMaxLife;
        }

        if(CurrentCamera) {
            Vector3 otherDir = (aimtarget.position - CurrentCamera.transform.position).normalized;
            float dot = Vector3.Dot(otherDir, CurrentCamera.transform.forward);

            if(dot > 0.5f) {
                // Screen Y is flipped because WorldToScreenPoint counts from the bottom of the
                // screen and GUI rectangles from the top.
                Vector3 objMarker = CurrentCamera.WorldToScreenPoint(aimtarget.transform.position);
                if(locked && TargetLockedTexture && SecondTargetLockedTexture) {
                    if(tempTargetMaxLife >= 100) {
                        GUI.DrawTexture(new Rect(objMarker.x - SecondTargetLockedTexture.width / 2, Screen.height - objMarker.y - SecondTargetLockedTexture.height / 2, SecondTargetLockedTexture.width, SecondTargetLockedTexture.height), SecondTargetLockedTexture);
                    }
                    else {
                        GUI.DrawTexture(new Rect(objMarker.x - TargetLockedTexture.width / 2, Screen.height - objMarker.y - TargetLockedTexture.height / 2, TargetLockedTexture.width, TargetLockedTexture.height), TargetLockedTexture);
                    }

                    if(lifeSize > 0) {
                        // The life bar sits above the marker and is positioned by
                        // TargetLockedTexture's size even when the larger marker is drawn.
                        GUI.DrawTexture(new Rect(objMarker.x - TargetLockedTexture.width / 2, Screen.height - objMarker.y - TargetLockedTexture.height / 1.5f, lifeSize, 5f), TargetLifeTexture);
                    }
                    else {
                        GUI.DrawTexture(new Rect(objMarker.x - TargetLockedTexture.width / 2, Screen.height - objMarker.y - TargetLockedTexture.height / 2, 0, 5f), TargetLifeTexture);
                    }
                }
            }
        }
    }


    #endregion

    #region Main Private Method
    /// <summary>
    /// Order matters here: base movement runs first, then engine sound, then firing and aiming only
    /// after setup and while LevelController.stopCar is false. Aiming is skipped while
    /// onAirTargetDetect is set.
    /// </summary>
    public override void Move(UserInput _inputReader) {
        base.Move(_inputReader);

        if(engineSoundPlayInGame) {
            EngineSoundController();
        }

        if(fireTruckInitialized && !LevelController.stopCar) {
            FireTruckController(_inputReader);
            if (gameStatus.currentWeapon >= 0 && !onAirTargetDetect) {
                FindTarget();
                MoveTurret();
            }
        }
        // && binds tighter than ||: the turret homes when no target is found, or when
        // currentWeapon is above 1 and onAirTargetDetect is set. This check does not look at
        // stopCar.
        if(!objectFound && fireTruckInitialized && gameStatus.currentWeapon >= 0 || fireTruckInitialized && gameStatus.currentWeapon > 1 && onAirTargetDetect) {
            HomeTurretPosition();

        }
    }
    /// <summary>
    /// Eases the arm pitch and base yaw one step toward the rest angles captured in SetGun, at the
    /// same lerp rate as aiming. The arm's X and Z angles are reset to their rest values directly.
    /// It is public, so other code may also call it each frame to return the turret.
    /// </summary>
    public void HomeTurretPosition() {
        float currentYUpDown = turretArmX.transform.localEulerAngles.y;
        float currentZrotation = turretBaseZ.transform.localEulerAngles.z;
        currentYUpDown = Mathf.LerpAngle(currentYUpDown, initialPositionTurretArmX.y, Time.deltaTime * lerpTurretSpeed);
        currentZrotation = Mathf.LerpAngle(currentZrotation, initialPositionTurretBaseZ.z, Time.deltaTime * lerpTurretSpeed);


        turretArmX.transform.localEulerAngles = new Vector3(initialPositionTurretArmX.x, currentYUpDown, initialPositionTurretArmX.z);
        turretBaseZ.transform.localEulerAngles = new Vector3(turretBaseZ.transform.localEulerAngles.x, turretBaseZ.transform.localEulerAngles.y, currentZrotation);
    }

    #endregion


}
