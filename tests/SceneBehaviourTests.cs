/*
 * Exercises single scene behaviours by adding them to fresh GameObjects, setting their fields or
 * inputs and running host frames. Covered are FlyAround on a 3D mouse, CameraManager's camera and
 * canvas references, aspect-based scaling, renderer sorting, particle scaling, delayed lights,
 * scene reset, Torus collisions, SmoothFollow2, the garage platform's turning, sound gating, the
 * MD5 helper and the cloud-save fallback. Device input comes from a TDx Sensor placed in
 * DeviceClass.Plugged; touch, mouse and screen size are set directly on Input and Screen. Frame
 * lengths passed to RunFrame are chosen so that each expected value is a whole trace.
 */
using TDx.TDxInput;
using UnityEngine;
using Xunit;

public class SceneBehaviourTests : EngineTest
{
    /// <summary>The game's 3D mouse backend (an internal class), as SpaceNavigator reads it.</summary>
    static SpaceNavigator Backend()
    {
        // Reflection finds the internal SpaceNavigatorWindows type by name in FlyAround's assembly
        // and reads its static SubInstance property. This is the backend SpaceNavigator reads
        // from, so the test can Dispose it directly.
        return (SpaceNavigator)typeof(FlyAround).Assembly.GetType("SpaceNavigatorWindows").GetProperty("SubInstance").GetValue(null);
    }

    [Fact]
    public void FlyAroundFollowsThe3DMouseAndStandsStillWithoutOne()
    {
        Sensor sensor = new Sensor();
        // The sensor is plugged before the ship exists so the backend finds a device when it is
        // first created.
        DeviceClass.Plugged = sensor;
        try
        {
            Transform ship = new GameObject("Ship").AddComponent<FlyAround>().transform;
            // Pushed sideways and twisted by 90 degrees about the vertical (the driver's Y points down).
            sensor.Translation.X = 1000;
            sensor.Rotation.Y = -1;
            sensor.Rotation.Angle = 90000;
            EngineHost.RunFrame();
            // The device reports in thousandths and its Y axis is inverted: translation X 1000
            // becomes one unit along x, and Y -1 with angle 90000 becomes a 90-degree turn about
            // world up.
            Assert.Equal(Vector3.right, ship.position);
            Assert.Equal(Quaternion.Euler(0f, 90f, 0f), ship.rotation);

            // A roll is kept out while the horizon is locked, and turns the ship without the lock.
            sensor.Translation.X = 0;
            sensor.Rotation.Y = 0;
            sensor.Rotation.Z = 1;
            sensor.Rotation.Angle = 30000;
            EngineHost.RunFrame();
            // With the horizon lock on, the 30-degree roll about Z is dropped, so only the earlier
            // 90-degree yaw remains; the zero translation leaves the position unchanged.
            Assert.Equal(Quaternion.Euler(0f, 90f, 0f), ship.rotation);
            ship.GetComponent<FlyAround>().HorizonLock = false;
            EngineHost.RunFrame();
            // Without the lock, the roll is applied after the existing yaw, that is, about the
            // ship's own Z axis.
            Assert.Equal(Quaternion.Euler(0f, 90f, 0f) * Quaternion.Euler(0f, 0f, 30f), ship.rotation);

            // Unplugged, the device cannot be made again: the ship stays, and Dispose does nothing.
            Backend().Dispose();
            DeviceClass.Plugged = null;
            EngineHost.RunFrame();
            Backend().Dispose();
            EngineHost.RunFrame();
            Assert.Equal(Vector3.right, ship.position);
            Assert.Equal(Quaternion.Euler(0f, 90f, 0f) * Quaternion.Euler(0f, 0f, 30f), ship.rotation);
            // With no device, SpaceNavigator reports zero translation and identity rotation, which
            // is why the ship keeps its last pose.
            Assert.Equal(Vector3.zero, SpaceNavigator.Translation);
            Assert.Equal(Quaternion.identity, SpaceNavigator.Rotation);
            Assert.Empty(EngineHost.Exceptions);
        }
        finally
        {
            // Cleared in finally so that a failed assertion does not leave the sensor plugged in.
            DeviceClass.Plugged = null;
        }
    }

    [Fact]
    public void SceneCanvasTakesTheGuiCameraAndTheHubKeepsTheLoadingCanvas()
    {
        StartGame();
        // StartGame's hub creates LoadingCanvas and GUICamera, and CameraManager keeps static
        // references to both.
        Assert.Same(GameObject.Find("LoadingCanvas").GetComponent<Canvas>(), CameraManager.loadingCanvas);
        Assert.Same(GameObject.Find("GUICamera"), CameraManager.guiCamera);
        // Named otherwise than the "Canvas" that the loader looks up after a scene load.
        EngineHost.RegisterScene("Menu", () =>
        {
            GameObject sceneCanvas = Opening.NewCanvas();
            sceneCanvas.name = "MenuCanvas";
            sceneCanvas.AddComponent<CanvasManager>();
            new GameObject("Main Camera").AddComponent<Camera>();
        });
        Application.LoadLevel("Menu");
        EngineHost.RunFrame();

        Canvas canvas = GameObject.Find("MenuCanvas").GetComponent<Canvas>();
        // After the load, GetCanvas returns the scene's canvas, and its worldCamera is the hub's
        // GUI camera.
        Assert.Same(canvas, GameManager.Instance.GetCanvas());
        Assert.Same(CameraManager.guiCamera.GetComponent<Camera>(), canvas.worldCamera);
        // The hub's GUI camera comes first, but the scene's camera is the scene camera.
        Assert.Same(GameObject.Find("Main Camera").GetComponent<Camera>(), CameraManager.GetSceneCamera());
        Screen.width = 1920;
        Screen.height = 1080;
        // 1920 / 1080 = 1.7778, which equals 16/9 to five decimals.
        Assert.Equal(16f / 9f, CameraManager.GetAspectRatio(), 5);
    }

    [Fact]
    public void ScaleObjectStretchesItsAxesByTheAspectAgainstSixteenByNine()
    {
        Screen.width = 2400;
        Screen.height = 1080;
        // 2400 × 1080 is 20:9, and 20/9 divided by 16/9 gives 1.25, applied to x, y or both. The
        // same screen in portrait gives 0.8, the reciprocal.
        Assert.Equal(new Vector3(1.25f, 1f, 1f), Scaled(ScaleType.Horizontal));
        Assert.Equal(new Vector3(1f, 1.25f, 1f), Scaled(ScaleType.Vertical));
        Assert.Equal(new Vector3(1.25f, 1.25f, 1f), Scaled(ScaleType.Both));
        Screen.width = 1080;
        Screen.height = 2400;
        Assert.Equal(new Vector3(0.8f, 0.8f, 1f), Scaled(ScaleType.Both));
    }

    static Vector3 Scaled(ScaleType type)
    {
        ScaleObject scaler = new GameObject("Background").AddComponent<ScaleObject>();
        scaler.scaleType = type;
        // ChangeScaleDeactivated applies the scale immediately, without running any frames.
        scaler.ChangeScaleDeactivated();
        return scaler.transform.localScale;
    }

    [Fact]
    public void SetObjectOrderSortsItsRendererAtStart()
    {
        SetObjectOrder order = new GameObject("Sign").AddComponent<SetObjectOrder>();
        SpriteRenderer sprite = order.gameObject.AddComponent<SpriteRenderer>();
        order.sortingLayerName = "Foreground";
        order.orderInLayer = 3;
        // One frame runs the component's start, which copies the layer name and order onto the
        // SpriteRenderer on the same object.
        EngineHost.RunFrame();
        Assert.Equal("Foreground", sprite.sortingLayerName);
        Assert.Equal(3, sprite.sortingOrder);
    }

    [Fact]
    public void ParticleScaleScalesItsEmittersAndPlaysItsSound()
    {
        StartGame();
        ParticleScale explosion = new GameObject("Explosion").AddComponent<ParticleScale>();
        AudioSource sound = explosion.gameObject.AddComponent<AudioSource>();
        sound.clip = Resources.Load<AudioClip>("Sounds/cannon");
        // The hub from StartGame supplies the sound settings; with sound on by default, the
        // explosion's clip plays on the first frame.
        explosion.Sounds = new[] { sound.clip };
        explosion.particleScale = 2f;
        ParticleEmitter sparks = Opening.Child(explosion.gameObject, "Sparks").AddComponent<ParticleEmitter>();
        sparks.worldVelocity = new Vector3(0f, 3f, 0f);
        sparks.angularVelocity = 5f;
        EngineHost.RunFrame();
        // A particleScale of 2 doubles the child emitter's velocity (3 to 6) and angular velocity
        // (5 to 10); maxSize ends at 2.
        Assert.Equal(2f, sparks.maxSize);
        Assert.Equal(new Vector3(0f, 6f, 0f), sparks.worldVelocity);
        Assert.Equal(10f, sparks.angularVelocity);
        Assert.True(sound.isPlaying);
    }

    [Fact]
    public void AddLightsHidesTheLightsForTwoSeconds()
    {
        GameObject lights = new GameObject("LightsContainer");
        // AddLightsScript finds the container by the name "LightsContainer" and keeps it inactive
        // for 2 s, which is why it is checked at 1.9 s and again at 2.1 s.
        new GameObject("Level").AddComponent<AddLightsScript>();
        EngineHost.RunFor(1.9f);
        Assert.False(lights.activeSelf);
        EngineHost.RunFor(0.2f);
        Assert.True(lights.activeSelf);
    }

    [Fact]
    public void ResetButtonReloadsSceneZeroAndOnlyKeptObjectsSurvive()
    {
        // "Start" is registered first, so it is scene index 0, where ResetScene sends the game.
        EngineHost.RegisterScene("Start", () => { });
        EngineHost.RegisterScene("Play", () =>
        {
            new GameObject("Reset").AddComponent<ResetScene>();
            new GameObject("Kept").AddComponent<DontDestroyOnLoad>();
        });
        EngineHost.OpenScene("Play");
        EngineHost.RunFrame();
        Assert.Equal("Play", Application.loadedLevelName);

        GUI.Press("Reset");
        EngineHost.RunFrame();
        Assert.Equal(0, Application.loadedLevel);
        Assert.Equal("Start", Application.loadedLevelName);
        Assert.Null(GameObject.Find("Reset"));
        // The object carrying DontDestroyOnLoad survives the reload, while Reset, which belongs to
        // the scene, is gone.
        Assert.NotNull(GameObject.Find("Kept"));
    }

    [Fact]
    public void TorusMovesToWhatItHitsWithItsControllerAndTheCamera()
    {
        GameObject controller = new GameObject("Controller");
        controller.AddComponent<Rigidbody>();
        // Torus finds its controller and the camera through these two tags.
        controller.tag = "Torus controller";
        Camera camera = new GameObject("Camera").AddComponent<Camera>();
        camera.tag = "MainCamera";
        camera.transform.position = new Vector3(0f, 5f, -10f);
        GameObject torus = new GameObject("Torus");
        torus.AddComponent<Rigidbody>();
        torus.AddComponent<SphereCollider>();
        torus.AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("Sounds/cannon");
        torus.AddComponent<Torus>();
        Collider ring = new GameObject("Ring").AddComponent<BoxCollider>();
        ring.transform.position = new Vector3(4f, 1f, 0f);

        // The collision message is sent directly instead of running physics, with the ring's
        // position as the contact point.
        torus.SendMessage("OnCollisionEnter", new Collision(ring, ring.transform.position));
        Assert.Equal(ring.transform.position, torus.transform.position);
        Assert.Equal(ring.transform.position, controller.transform.position);
        // The torus starts at the origin and jumps by (4, 1, 0); the camera keeps its offset, so
        // (0, 5, -10) becomes (4, 6, -10).
        Assert.Equal(new Vector3(4f, 6f, -10f), camera.transform.position);
        Assert.True(torus.audio.isPlaying);
    }

    [Fact]
    public void SmoothFollowEasesBehindOrInFrontOfItsTarget()
    {
        Transform truck = new GameObject("Truck").transform;
        truck.position = new Vector3(10f, 0f, 0f);
        // The truck faces +x from (10, 0, 0), so "behind" lies toward smaller x.
        truck.rotation = Quaternion.Euler(0f, 90f, 0f);
        SmoothFollow2 follow = new GameObject("Camera").AddComponent<SmoothFollow2>();
        follow.target = truck;

        // Behind the truck is (7, 3, 0); damping 5 covers half the way in 0.1 s.
        EngineHost.RunFrame(0.1f);
        Assert.Equal(new Vector3(3.5f, 1.5f, 0f), follow.transform.position);
        // The camera starts at the origin and covers half of (7, 3, 0), reaching (3.5, 1.5, 0). It
        // looks at the truck: (10, 0, 0) − (3.5, 1.5, 0) = (6.5, −1.5, 0).
        Assert.Equal(new Vector3(6.5f, -1.5f, 0f).normalized, follow.transform.forward);

        follow.followBehind = false;
        follow.smoothRotation = false;
        EngineHost.RunFrame(1f);
        // In front, the spot is 3 ahead of the truck and 3 up, which is (13, 3, 0). A 1 s frame
        // with damping 5 reaches it fully. Without smoothing, the camera looks straight at the
        // truck: (10, 0, 0) − (13, 3, 0) = (−3, −3, 0).
        Assert.Equal(new Vector3(13f, 3f, 0f), follow.transform.position);
        Assert.Equal(new Vector3(-1f, -1f, 0f).normalized, follow.transform.forward);
    }

    [Fact]
    public void GaragePlatformTurnsSlowlySpinsWhenDraggedAndFreezes()
    {
        GaragePlatform.freeze = false;
        Transform platform = new GameObject("Platform").AddComponent<GaragePlatform>().transform;
        EngineHost.RunFrame(0.1f);
        // Idle turning is 0.5 degrees per second, so 0.1 s gives 0.05 degrees.
        Assert.Equal(0.05f, platform.eulerAngles.y, 3);

        Input.SetKey(KeyCode.Mouse0, true);
        // A touch moving 100 to the right while the button is held turns the platform by −5
        // degrees in that frame, from 0.05 to 355.05, with no idle turn added.
        Input.SetTouches(new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(100f, 0f) });
        EngineHost.RunFrame(0.1f);
        Assert.Equal(355.05f, platform.eulerAngles.y, 3);

        GaragePlatform.freeze = true;
        EngineHost.RunFrame(0.1f);
        GaragePlatform.freeze = false;
        // While freeze is set, the frame leaves the angle unchanged.
        Assert.Equal(355.05f, platform.eulerAngles.y, 3);

        // Without a touch, a mouse drags it by its movement.
        Input.SetTouches();
        // The first frame without touches takes the mouse position; the 100-unit move on the next
        // frame turns the platform by another −5 degrees, with no idle turn across the two frames.
        EngineHost.RunFrame(0.1f);
        Input.mousePosition = new Vector3(100f, 0f, 0f);
        EngineHost.RunFrame(0.1f);
        Assert.Equal(350.05f, platform.eulerAngles.y, 3);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void PlaySoundIntroEnablesTheSourceOnlyWithSoundOn()
    {
        StartGame();
        PlaySoundIntro intro = new GameObject("Intro").AddComponent<PlaySoundIntro>();
        intro.audioSource = new[] { intro.gameObject.AddComponent<AudioSource>(), intro.gameObject.AddComponent<AudioSource>() };
        GameManager.Instance.GetGameStatus().savedProperties.soundOn = false;
        // With sound off, PlaySound(1) disables only source 1 and leaves source 0 enabled. Once
        // sound is back on, the same call enables it.
        intro.PlaySound(1);
        Assert.False(intro.audioSource[1].enabled);
        Assert.True(intro.audioSource[0].enabled);

        GameManager.Instance.GetGameStatus().savedProperties.soundOn = true;
        intro.PlaySound(1);
        Assert.True(intro.audioSource[1].enabled);
    }

    [Fact]
    public void Md5SumIsThirtyTwoLowerCaseHexDigitsOfTheUtf8Bytes()
    {
        // The expected value is a fixed digest of a word containing a non-ASCII letter, so it also
        // checks that the text is hashed as UTF-8.
        Assert.Equal("860828352d2d9e23a47335120b84fd9c", MD5Wrapper.Md5Sum("über"));
    }

    [Fact]
    public void WithCloudSaveTheCloudHasNoDataSoTheDeviceSaveLoads()
    {
        // A German save with 500 coins is written before start. With cloudSave on and no cloud
        // data, startup loads this device save, as the coins and the German text for "yes" show.
        new SaveManager().Save(new SavedProperties { coins = 500, lang = SuportedLanguages.DE });

        StartGame(manager => manager.cloudSave = true);

        Assert.Equal(500, GameManager.Instance.GetGameStatus().savedProperties.coins);
        Assert.Equal("Ja", GameManager.Instance.GetTextmanager().GetText("yes"));
        Assert.Empty(EngineHost.Exceptions);
    }
}
