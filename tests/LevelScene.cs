using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The engine's part for a level: the scene World_w_LVL_l and the prefabs that its scripts load,
/// laid out with only what the scripts look up.
///
/// Use: reach a screen (e.g. the title screen), <see cref="Register"/>, set the saved properties,
/// <see cref="Load"/> (the loader, as the garage's Play), <see cref="EndCounter"/>. Physics
/// messages: <see cref="Touch"/> (OnTriggerEnter on the truck), or GameObject.SendMessage with a
/// collider or a new Collision.
///
/// The scene: <c>Canvas</c> with the HUD <c>InGameInterface</c> (life, shield, cooldown indicators at
/// x 200, 200, 100; <c>TimeIndicator</c> at x 300; <c>StarContainer</c> with six stars);
/// <c>LevelController</c>; <c>Main Camera</c> (CameraManagerFollow); <c>AdmobAdListener</c> (it sends
/// AdFinished to the in-game popups after an interstitial); the truck <c>MainCar&lt;car&gt;</c> at
/// the origin on <c>Road</c> (top at y 0); the triggers <c>Finish</c>, <c>Death</c> and, on level 1,
/// <c>TutorialFire</c>, <c>TutorialTilt</c>, far ahead; and what <c>extra</c> adds (<see cref="Target"/>,
/// <see cref="Launcher{T}"/>).
///
/// Layers (the project's settings): Player (the truck: enemy shells and beams hurt it),
/// DynamicObjects (targets, enemy rockets: what bullets' rays hit), T4MObj (the road: what the
/// truck's damage probes hit). Wheel colliders are on Ignore Raycast, so the wheels' rays see
/// the road and not the truck.
/// </summary>
public static class LevelScene
{
    public enum Truck
    {
        Buggy,
        Hummer,
        Drill
    }

    public static readonly int PlayerLayer = LayerMask.NameToLayer("Player");
    public static readonly int DynamicObjectsLayer = LayerMask.NameToLayer("DynamicObjects");
    public static readonly int T4MObjLayer = LayerMask.NameToLayer("T4MObj");

    /// <summary>The scene's name for a level 1..30, as the loader maps it.</summary>
    public static string SceneName(int level)
    {
        return "World_" + ((level - 1) / 10 + 1) + "_LVL_" + ((level - 1) % 10 + 1);
    }

    /// <summary>Registers the level's scene with the truck as MainCar&lt;car&gt;, the prefabs and the layers.</summary>
    public static void Register(int level, int car, Truck truck, Action extra = null)
    {
        RegisterPrefabs();
        EngineHost.RegisterScene(SceneName(level), () =>
        {
            LayOutHud();
            new GameObject("LevelController").AddComponent<LevelController>();
            GameObject camera = new GameObject("Main Camera");
            camera.tag = "MainCamera";
            camera.transform.position = new Vector3(-10f, 4f, -6f);
            camera.AddComponent<Camera>();
            camera.AddComponent<CameraManagerFollow>();
            new GameObject("AdmobAdListener").AddComponent<AdmobAdListener>();
            GameObject road = NewObject("Road", "Untagged", new Vector3(0f, -0.5f, 1900f));
            road.layer = T4MObjLayer;
            road.AddComponent<BoxCollider>().size = new Vector3(20f, 1f, 4000f);
            BuildTruck(truck, "MainCar" + car);
            NewObject("Finish", "Finish", new Vector3(0f, 1f, 1500f)).AddComponent<BoxCollider>().isTrigger = true;
            NewObject("Death", "Death", new Vector3(0f, -50f, 600f)).AddComponent<BoxCollider>().isTrigger = true;
            if (level == 1)
            {
                NewObject("TutorialFire", "Tutorial", new Vector3(0f, 1f, 100f)).AddComponent<BoxCollider>().isTrigger = true;
                NewObject("TutorialTilt", "Tutorial", new Vector3(0f, 1f, 300f)).AddComponent<BoxCollider>().isTrigger = true;
            }
            if (extra != null)
                extra();
        });
    }

    /// <summary>From the loader's current screen, sets the level and loads SceneNames.Game; then <see cref="Loaded"/>.</summary>
    public static InGameInterfaceController Load(int level)
    {
        GameManager.Instance.GetGameStatus().savedProperties.currentLevel = level;
        AssetsLoaderManager.currentInterface.LoadNewScene(SceneNames.Game, true, LoadingDirection.TopToBottom, LoadingGraphics.LoadingPrefab.ToString());
        return Loaded();
    }

    /// <summary>Runs frames until a level (new, or reloaded by Restart or Retry) answers and shows its counter.</summary>
    public static InGameInterfaceController Loaded()
    {
        LevelController previous = LevelController.Instance;
        bool loaded = EngineHost.RunUntil(() =>
        {
            InGameInterfaceController hud = UnityEngine.Object.FindObjectOfType<InGameInterfaceController>();
            return hud && AssetsLoaderManager.currentInterface == hud && LevelController.Instance != previous && Counter() && !GameObject.Find("LoadingPrefab(Clone)");
        });
        if (!loaded)
            throw new Xunit.Sdk.XunitException("The level did not load");
        return UnityEngine.Object.FindObjectOfType<InGameInterfaceController>();
    }

    public static SavedProperties Saved
    {
        get { return GameManager.Instance.GetGameStatus().savedProperties; }
    }

    public static GameObject Car()
    {
        return LevelController.Instance.GetPlayerInputController().gameObject;
    }

    public static GameObject Counter()
    {
        return GameObject.Find("Counter(Clone)");
    }

    /// <summary>Ends the countdown's animation and runs a frame, so play starts.</summary>
    public static void EndCounter()
    {
        Counter().GetComponent<Animator>().Play("Done");
        EngineHost.RunFrame();
    }

    /// <summary>The truck drives into the named trigger: OnTriggerEnter, unless its collider is disabled.</summary>
    public static void Touch(GameObject car, string triggerName)
    {
        Collider trigger = GameObject.Find(triggerName).GetComponent<Collider>();
        if (trigger.enabled)
            car.SendMessage("OnTriggerEnter", trigger);
    }

    /// <summary>
    /// A destroyable target: the parent (TriggerData; a name without "++" makes the life 20), its
    /// child <c>Trigger</c> (TriggerEvent, box collider, tag and layer DynamicObjects) and the
    /// inactive <c>Wreck</c> shown once the target is gone.
    /// </summary>
    public static TriggerEvent Target(string name, Vector3 position, int life)
    {
        GameObject parent = NewObject(name, "Untagged", position);
        parent.AddComponent<TriggerData>();
        GameObject trigger = Child(parent, "Trigger");
        trigger.tag = "DynamicObjects";
        trigger.layer = DynamicObjectsLayer;
        trigger.AddComponent<BoxCollider>().size = new Vector3(2f, 2f, 2f);
        TriggerEvent target = trigger.AddComponent<TriggerEvent>();
        target.objectLife = life;
        Child(parent, "Wreck").SetActive(false);
        return target;
    }

    /// <summary>
    /// An enemy launcher (RocketAuto, MortarAuto, LaserAuto) firing along its right axis, under a
    /// site whose <c>TargetHolder</c> holds the hidden marker that mortar shells home on.
    /// </summary>
    public static T Launcher<T>(string name, Vector3 position, Vector3 markerPosition) where T : MonoBehaviour
    {
        GameObject site = NewObject(name, "Untagged", position);
        GameObject marker = Child(Child(site, "TargetHolder"), "Marker");
        marker.transform.position = markerPosition;
        marker.AddComponent<MeshRenderer>().enabled = false;
        return Child(site, typeof(T).Name).AddComponent<T>();
    }

    static void LayOutHud()
    {
        GameObject screen = Child(Opening.NewCanvas(), "InGameInterface");
        screen.AddComponent<CanvasGroup>();
        InGameInterfaceController hud = screen.AddComponent<InGameInterfaceController>();
        hud.lifeIndicator = Indicator(screen, "LifeIndicator", 200f);
        Indicator(screen, "ShieldIndicator", 200f);
        hud.cooldownIndicator = Indicator(screen, "CooldownIndicator", 100f);
        hud.secondCooldownObject = Child(screen, "SecondCooldown");
        hud.secondCooldownIndicator = Indicator(hud.secondCooldownObject, "SecondCooldownIndicator", 100f);
        hud.secondFireButton = Child(screen, AllButtons.SecondFireButton_InGameInterface.ToString());
        hud.secondFireButton.AddComponent<Image>();
        hud.secondFireButton.AddComponent<Button>();
        Child(hud.secondFireButton, "Icon").AddComponent<Image>();
        hud.moreGamesLabel = Child(screen, "MoreGamesLabel").AddComponent<Text>();
        Indicator(screen, "TimeIndicator", 300f);
        GameObject stars = Child(screen, "StarContainer");
        for (int i = 0; i < 6; i++)
            Child(stars, "Star" + i).AddComponent<Image>();
    }

    static RectTransform Indicator(GameObject parent, string name, float x)
    {
        RectTransform indicator = (RectTransform)Child(parent, name).transform;
        indicator.anchoredPosition = new Vector2(x, 0f);
        return indicator;
    }

    /// <summary>
    /// A truck named MainCar&lt;n&gt; at the origin: Rigidbody and script (layer Player, tag Player);
    /// <c>CenterOfMass</c>; <c>RayCastDamageOrigin</c>; <c>RayCastDamageDestination</c> with one probe,
    /// <c>Front</c>; <c>BodyCollider</c> (tag Player); <c>Wheels</c> FL, FR, RL, RR; <c>WheelColliders</c>
    /// FL, FR, RL, RR, ML, MR; <c>LookAt</c> below (flips are read against it); the suspensions
    /// <c>SuspentionFL..RR</c>; <c>TurretMount</c>/<c>TurretBase</c>/<c>TurretArm</c> with
    /// <c>GunRight</c>, <c>GunLeft</c> and <c>GunFront</c> (muzzle flashes 1 ahead, shell outlets);
    /// the Buggy's cogs; the Hummer's <c>RocketLauncher</c> with six parked rockets; the Drill's
    /// engine, jets and <c>screw_Left</c>, <c>screw_Right</c>. The script's public fields are set by
    /// name, as the inspector does.
    /// </summary>
    public static GameObject BuildTruck(Truck truck, string name)
    {
        GameObject root = NewObject(name, "Player", Vector3.zero);
        root.AddComponent<Rigidbody>().mass = 1500f;
        Child(root, "CenterOfMass").transform.localPosition = new Vector3(0f, 0.3f, 0f);
        Child(root, "RayCastDamageOrigin").transform.localPosition = new Vector3(0f, 1f, 0f);
        Child(Child(root, "RayCastDamageDestination"), "Front").transform.localPosition = new Vector3(0f, 1f, 2.6f);
        GameObject body = Child(root, "BodyCollider");
        body.tag = "Player";
        body.transform.localPosition = new Vector3(0f, 1.2f, 0f);
        body.AddComponent<BoxCollider>().size = new Vector3(2f, 0.8f, 4f);
        GameObject wheels = Child(root, "Wheels");
        GameObject colliders = Child(root, "WheelColliders");
        foreach (string wheel in new[] { "FL", "FR", "RL", "RR", "ML", "MR" })
        {
            Vector3 at = new Vector3(wheel[1] == 'L' ? -1f : 1f, 0.5f, wheel[0] == 'F' ? 1.5f : wheel[0] == 'R' ? -1.5f : 0f);
            GameObject collider = Child(colliders, "Collider" + wheel);
            collider.transform.localPosition = at;
            collider.layer = 2;
            WheelCollider wheelCollider = collider.AddComponent<WheelCollider>();
            wheelCollider.radius = 0.4f;
            wheelCollider.suspensionDistance = 0.2f;
            // The middle colliders have no visual wheel.
            if (wheel[0] == 'M')
                continue;
            Child(wheels, "Wheel" + wheel).transform.localPosition = at;
            Child(root, "Suspention" + wheel).AddComponent<Animation>()["Take 001"].length = 1f;
        }
        Child(root, "LookAt").transform.localPosition = new Vector3(0f, -1f, 0f);
        SetLayer(root, PlayerLayer);

        MonoBehaviour script = truck == Truck.Buggy ? root.AddComponent<BuggyTruck>() : truck == Truck.Hummer ? (MonoBehaviour)root.AddComponent<HummerTruck>() : root.AddComponent<DrillTruck>();
        // The turret lies on its side in its model: the mount turns the base's z axis (the yaw its
        // script turns) upward, so that at rest the barrels point ahead along the bullets' y axis
        // and the guns' x axis (their spin). For a target ahead the Buggy's script aims its arm at
        // 270 degrees and its base at 0, the others' scripts their base at 180.
        GameObject mount = Child(root, "TurretMount");
        mount.transform.localPosition = new Vector3(0f, 1.8f, 0f);
        mount.transform.localEulerAngles = new Vector3(270f, truck == Truck.Buggy ? 90f : 270f, 0f);
        GameObject turret = Child(mount, "TurretBase");
        GameObject arm = Child(turret, "TurretArm");
        GameObject right = Child(arm, "GunRight"), left = Child(arm, "GunLeft"), front = Child(root, "GunFront");
        right.transform.position = arm.transform.position + new Vector3(0.4f, 0f, 0f);
        left.transform.position = arm.transform.position - new Vector3(0.4f, 0f, 0f);
        if (truck == Truck.Buggy)
        {
            arm.transform.localEulerAngles = new Vector3(0f, 270f, 0f);
            right.transform.localEulerAngles = left.transform.localEulerAngles = new Vector3(0f, 270f, 0f);
        }
        else
        {
            turret.transform.localEulerAngles = new Vector3(0f, 0f, 180f);
        }
        Set(script, "turretBaseZ", turret);
        Set(script, "turretArmX", arm);
        Set(script, "turretGunFront", front);
        Set(script, "ShellOuterLeft", Child(arm, "ShellOuterLeft").transform);
        Set(script, "ShellOuterRight", Child(arm, "ShellOuterRight").transform);
        // The Drill's first minigun is its left one.
        Set(script, "muzzleFlashMiniGun1", Muzzle(truck == Truck.Drill ? left : right));
        Set(script, "muzzleFlashMiniGun2", Muzzle(truck == Truck.Drill ? right : left));
        if (truck != Truck.Hummer)
            Set(script, "muzzleFlashFront", Muzzle(front));
        if (truck != Truck.Drill)
        {
            Set(script, "turretGunRight", right);
            Set(script, "turretGunLeft", left);
            Set(script, "ShellOuterFront", Child(front, "ShellOuter").transform);
        }
        if (truck == Truck.Buggy)
        {
            foreach (string cog in new[] { "Right", "Left", "Middle", "Small" })
                Set(script, "cogMiniGun" + cog, Child(arm, "Cog" + cog));
        }
        else if (truck == Truck.Hummer)
        {
            GameObject launcher = Child(root, "RocketLauncher");
            Set(script, "rocketLauncher", launcher);
            for (int i = 0; i < 6; i++)
                ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Bullet/Rocket"))).transform.SetParent(Child(launcher, "Slot" + i).transform, false);
        }
        else
        {
            GameObject engine = Child(root, "Engine");
            Set(script, "engineToRotate", engine);
            Set(script, "engineJet", Child(engine, "EngineJet").AddComponent<ParticleSystem>());
            Set(script, "screwLeftJet", Child(root, "screw_Left").AddComponent<ParticleSystem>());
            Set(script, "screwRightJet", Child(root, "screw_Right").AddComponent<ParticleSystem>());
        }
        return root;
    }

    static void Set(MonoBehaviour script, string field, object value)
    {
        script.GetType().GetField(field).SetValue(script, value);
    }

    static GameObject Muzzle(GameObject gun)
    {
        GameObject muzzle = Child(gun, "MuzzleFlash");
        muzzle.transform.position = gun.transform.position + Vector3.forward;
        return muzzle;
    }

    static void SetLayer(GameObject gameObject, int layer)
    {
        if (gameObject.layer == 0)
            gameObject.layer = layer;
        foreach (Transform child in gameObject.transform)
            SetLayer(child.gameObject, layer);
    }

    /// <summary>
    /// The countdown, the in-game popups, the bullets and shells of the trucks and the enemies,
    /// wheel dust, the explosion, and blank lock-on textures.
    /// </summary>
    static void RegisterPrefabs()
    {
        EngineHost.RegisterPrefab("Interfaces/Counter", root => root.AddComponent<Animator>());
        Popup<InGameMenuPopup>(PopupNames.Pause_Popup, (root, popup) =>
        {
            popup.resumeLabel = Label(root, AllButtons.Resume_PausePopUp);
            popup.restartLabel = Label(root, AllButtons.Restart_PausePopUp);
            popup.restartButton = popup.restartLabel.transform.parent.gameObject.AddComponent<Button>();
            popup.menuLabel = Label(root, AllButtons.Menu_PausePopUp);
        });
        Popup<InGameLevelFailedPopup>(PopupNames.LevelFailed_Popup, (root, popup) =>
        {
            popup.buttonsLabels = new[] { Label(root, AllButtons.RetryButton_LevelFailed), Label(root, AllButtons.MainMenuButton_LevelFailed) };
            popup.buttons = Array.ConvertAll(popup.buttonsLabels, label => label.transform.parent.gameObject.AddComponent<Button>());
            popup.informationalText = TextChild(root, "Info");
            popup.missionFailed = TextChild(root, "Mission");
        });
        Popup<InGameLevelCompletedPopUp>(PopupNames.LevelCompleted_Popup, (root, popup) =>
        {
            popup.nextLevelLabel = Label(root, AllButtons.NextLevel_LevelCompletedPopup);
            popup.nextLevelButton = popup.nextLevelLabel.transform.parent.gameObject.AddComponent<Button>();
            // The menu button, renamed Continue after a tenth level.
            popup.menuLabel = Label(root, AllButtons.Garage_LevelCompletedPopup);
            Label(root, AllButtons.LevelSelect_LevelCompletedPopup);
            popup.missionLabel = TextChild(root, "Mission");
            popup.limit1 = TextChild(root, "Limit1");
            popup.limit2 = TextChild(root, "Limit2");
            popup.limit3 = TextChild(root, "Limit3");
            popup.timeLabel = TextChild(root, "Time");
            popup.coinsThisLevelLabel = TextChild(root, "CoinsThisLevel");
            popup.gasLabel = TextChild(root, "Gas");
            popup.coinsDetailsLabel = TextChild(root, "CoinsDetails");
            popup.totalCoinsLabel = TextChild(root, "TotalCoins");
            popup.starsGo = new[] { Child(root, "Star1"), Child(root, "Star2"), Child(root, "Star3") };
        });
        Popup<InGameGameCompletedPopUp>(PopupNames.GameCompleted_Popup, (root, popup) =>
        {
            popup.menuLabel = Label(root, AllButtons.MenuButton_GameCompletedPopup);
            popup.infoText = TextChild(root, "Info");
        });
        Popup<TutorialFirePopup>(PopupNames.TutorialFire_Popup, (root, popup) => popup.infoText = TextChild(root, "Info"));
        Popup<TutorialTiltPopup>(PopupNames.TutorialTilt_Popup, (root, popup) => popup.infoText = TextChild(root, "Info"));
        Popup<TutorialStarsPopup>(PopupNames.TutorialStars_Popup, (root, popup) =>
        {
            popup.infoText = TextChild(root, "Info");
            popup.okLabel = Label(root, AllButtons.CloseTutorialStars_Popup);
        });

        // The template's Bullet stays disabled: the trucks enable it on each clone they fire.
        EngineHost.RegisterPrefab("Bullet/BulletPositionMiniGun", root =>
        {
            Bullet bullet = root.AddComponent<Bullet>();
            bullet.gunMuzzle = new GameObject("BulletImpact");
            bullet.enabled = false;
        });
        EngineHost.RegisterPrefab("Bullet/Shell", root => root.AddComponent<Rigidbody>());
        EngineHost.RegisterPrefab("Bullet/BulletShootGun", root =>
        {
            Projectile(root, 0.2f);
            root.AddComponent<MoverBulletShootgun>().Lifetime = 2;
            root.AddComponent<Damage>().Damage = 10;
        });
        EngineHost.RegisterPrefab("Bullet/Mortar", root =>
        {
            Projectile(root, 0.3f);
            Damage damage = root.AddComponent<Damage>();
            damage.Damage = 40;
            damage.ExplosionRadius = 5f;
        });
        // A parked rocket: collider and mover off until launch, its flame (child 0) hidden.
        EngineHost.RegisterPrefab("Bullet/Rocket", root =>
        {
            Projectile(root, 0.3f).enabled = false;
            root.AddComponent<MoverMissile>().enabled = false;
            root.AddComponent<AudioSource>();
            Damage damage = root.AddComponent<Damage>();
            damage.Damage = 30;
            damage.ExplosionRadius = 5f;
            Child(root, "Flame").SetActive(false);
        });
        // The enemy rocket, a target for the bullets as well.
        EngineHost.RegisterPrefab("Bullet/RocketAuto", root =>
        {
            root.tag = "DynamicObjects";
            root.layer = DynamicObjectsLayer;
            Projectile(root, 0.5f);
            root.AddComponent<DamageRocketAuto>();
            root.AddComponent<MoverMissile>().Speed = 20f;
        });
        // The enemy mortar shell: MoverBullet flies it, homes it on a marker and deals its blast
        // (as DamageRocketAuto does for the rocket), so no DamageMortarAuto beside it hits twice.
        EngineHost.RegisterPrefab("Bullet/MortarAuto", root =>
        {
            Projectile(root, 0.5f);
            MoverBullet mover = root.AddComponent<MoverBullet>();
            mover.Lifetime = 10;
            mover.Speed = mover.SpeedMax = 30f;
            mover.ExplosionRadius = 5f;
        });
        // The beam hurts only with an Explosion (its hit effect) set.
        EngineHost.RegisterPrefab("Bullet/LaserAuto", root =>
        {
            DamageLaserAuto laser = root.AddComponent<DamageLaserAuto>();
            laser.Range = 60;
            laser.Explosion = new GameObject("LaserHit");
            root.AddComponent<LineRenderer>();
        });
        EngineHost.RegisterPrefab("Particles/WheelDust", root => root.AddComponent<ParticleSystem>());
        EngineHost.RegisterPrefab("Particles/WheelSnowx3", root =>
        {
            for (int i = 0; i < 3; i++)
                Child(root, "Snow" + i).AddComponent<ParticleSystem>();
        });
        EngineHost.RegisterPrefab("Explosions/Explosion_Fire", root => root.AddComponent<ParticleSystem>());
    }

    static Collider Projectile(GameObject root, float radius)
    {
        root.AddComponent<Rigidbody>().useGravity = false;
        SphereCollider collider = root.AddComponent<SphereCollider>();
        collider.radius = radius;
        return collider;
    }

    static void Popup<T>(PopupNames name, Action<GameObject, T> fill) where T : GenericPopup
    {
        EngineHost.RegisterPrefab("Popups/" + name, root =>
        {
            root.AddComponent<CanvasGroup>();
            fill(root, root.AddComponent<T>());
        });
    }

    /// <summary>A button named after the entry, holding its label; returns the label.</summary>
    static Text Label(GameObject parent, AllButtons button)
    {
        return TextChild(Child(parent, button.ToString()), "Label");
    }

    static Text TextChild(GameObject parent, string name)
    {
        return Child(parent, name).AddComponent<Text>();
    }

    static GameObject NewObject(string name, string tag, Vector3 position)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.tag = tag;
        gameObject.transform.position = position;
        return gameObject;
    }

    static GameObject Child(GameObject parent, string name)
    {
        return Opening.Child(parent, name);
    }
}
