using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponTests : LevelPlayTest
{
    static SavedProperties Saved
    {
        get { return LevelScene.Saved; }
    }

    static float X(string indicator)
    {
        return ((RectTransform)GameObject.Find(indicator).transform).anchoredPosition.x;
    }

    /// <summary>The fired objects of that name in the truck's holder.</summary>
    static Transform[] Fired(string name)
    {
        return GameObject.Find("BulletAndShellHolder").transform.Cast<Transform>().Where(t => t.name == name).ToArray();
    }

    static void Step(int steps = 1)
    {
        for (int i = 0; i < steps; i++)
            EngineHost.RunFrame(Time.fixedDeltaTime);
    }

    [Theory]
    [InlineData(LevelScene.Truck.Buggy)]
    [InlineData(LevelScene.Truck.Hummer)]
    [InlineData(LevelScene.Truck.Drill)]
    public void HeldFireFiresBothMinigunsAtTheNearestTargetAheadUntilHotAndReleasingCoolsThem(LevelScene.Truck truck)
    {
        // Targets whose parent's name holds "++" keep their life.
        GameObject car = Play(truck, 1, () =>
        {
            LevelScene.Target("Behind++", new Vector3(0f, 1f, -5f), 5000);
            LevelScene.Target("Aside++", new Vector3(20f, 1f, 75f), 5000);
            LevelScene.Target("Near++", new Vector3(8f, 1f, 100f), 5000);
            LevelScene.Target("Far++", new Vector3(0f, 1f, 120f), 5000);
        });
        Saved.totalMinigunBullet = 4990;

        // The turret takes the nearest target within 60 degrees of ahead and 70 units: none yet.
        EngineHost.RunFor(0.5f);
        Assert.Equal(0f, Heading(car), 1);
        car.transform.position = new Vector3(0f, 0f, 70f);
        EngineHost.RunFor(0.5f);
        Assert.Equal(Mathf.Atan2(8f, 30f) * Mathf.Rad2Deg, Heading(car), 1);

        // Fire spins the Buggy's and the Hummer's miniguns up for 0.2 s; the second weapon is not
        // there below weapon level 2.
        Input.SetKey(KeyCode.Space, true);
        Input.SetKey(KeyCode.LeftAlt, true);
        float pressed = Time.time;
        Assert.True(EngineHost.RunUntil(() => Saved.totalMinigunBullet > 4990, 50, Time.fixedDeltaTime));
        Assert.InRange(Time.time - pressed, truck == LevelScene.Truck.Drill ? 0f : 0.2f, truck == LevelScene.Truck.Drill ? 0.05f : 0.25f);
        Transform[] muzzles = { car.transform.Find("TurretMount/TurretBase/TurretArm/GunRight/MuzzleFlash"), car.transform.Find("TurretMount/TurretBase/TurretArm/GunLeft/MuzzleFlash") };
        Transform[] bullets = Fired("BulletPositionMiniGun(Clone)(Clone)");
        Assert.Equal(2, bullets.Length);
        Assert.All(muzzles, m => Assert.Contains(bullets, b => Vector3.Distance(b.position, m.position) < 0.01f));
        Assert.All(muzzles, m => Assert.True(m.gameObject.activeSelf));
        Assert.Equal(2, Fired("Shell(Clone)").Length);
        Assert.Equal(4992, Saved.totalMinigunBullet);

        // The heat rises 20 a second (the HUD's indicator from 0 to 100) and stops the guns at 100.
        EngineHost.RunFor(1f);
        Assert.InRange(X("CooldownIndicator"), 19f, 22f);
        Assert.True(EngineHost.RunUntil(() => X("CooldownIndicator") == 100f, 300, Time.fixedDeltaTime));
        int fired = Saved.totalMinigunBullet;
        Step(10);
        Assert.Equal(fired, Saved.totalMinigunBullet);
        Assert.Equal(100f, X("CooldownIndicator"));

        // Released, they cool 20 a second.
        Input.SetKey(KeyCode.Space, false);
        EngineHost.RunFor(1f);
        Assert.InRange(X("CooldownIndicator"), 78f, 85f);
        Assert.Equal(new[] { 0, 0, 0 }, new[] { Saved.totalShotgunBullet, Saved.totalRocketFiered, Saved.totalMortarFiered });
        Assert.False(GameObject.Find("SecondFireButton_InGameInterface").GetComponent<UnityEngine.UI.Button>().interactable);
        Assert.Equal(new[] { "ACHIEVEMENT_ID_01" }, unlocked.Distinct());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Theory]
    [InlineData(LevelScene.Truck.Buggy)]
    [InlineData(LevelScene.Truck.Hummer)]
    [InlineData(LevelScene.Truck.Drill)]
    public void ATruckWaitsForACameraThatTheSceneShowsLate(LevelScene.Truck truck)
    {
        GameObject camera = null;
        Play(truck, 0, () =>
        {
            camera = GameObject.Find("Main Camera");
            camera.SetActive(false);
        });
        EngineHost.RunFor(0.5f);
        camera.SetActive(true);
        // Until then its engine was not made, which its driving does not wait for.
        EngineHost.RunFor(0.1f);
        EngineHost.Exceptions.Clear();
        Input.SetKey(KeyCode.Space, true);
        Assert.True(EngineHost.RunUntil(() => Saved.totalMinigunBullet > 0, 60, Time.fixedDeltaTime));
        Assert.Empty(EngineHost.Exceptions);
    }

    /// <summary>Holds the second fire until it has shot once; the time then.</summary>
    static float SecondFire()
    {
        Input.SetKey(KeyCode.LeftAlt, true);
        Step(2);
        return Time.time;
    }

    [Fact]
    public void BuggyShotgunBlastsTenPelletsAndRecoilsThenWaitsFiveSeconds()
    {
        GameObject car = Play(LevelScene.Truck.Buggy, 2);
        Saved.totalShotgunBullet = 990;
        Transform gun = car.transform.Find("GunFront");
        float shot = SecondFire();

        Transform[] pellets = Fired("BulletShootGun(Clone)(Clone)");
        Assert.Equal(10, pellets.Length);
        Assert.All(pellets, p => Assert.Equal(gun.Find("MuzzleFlash").position, p.position));
        // Spread ahead by at most 0.1 on each axis.
        Assert.All(pellets, p => Assert.InRange(Vector3.Angle(Vector3.forward, p.forward), 0f, 8.2f));
        Assert.Single(Fired("Shell(Clone)"));
        Assert.Equal(100f, X("SecondCooldownIndicator"));
        // The barrel kicks back 0.2 and returns.
        Assert.True(EngineHost.RunUntil(() => gun.localPosition.z <= -0.2f, 30));
        Assert.True(EngineHost.RunUntil(() => gun.localPosition.z == 0f, 30));

        // Held, it waits while the cooldown (and its indicator) falls 20 a second.
        EngineHost.RunFor(2f);
        Assert.InRange(X("SecondCooldownIndicator"), 45f, 52f);
        Assert.True(EngineHost.RunUntil(() => Saved.totalShotgunBullet == 992, 300, Time.fixedDeltaTime));
        Assert.InRange(Time.time - shot, 5f, 5.1f);
        // The tenth blast in a level and the thousandth in all.
        Time.fixedDeltaTime = 0.1f;
        Assert.True(EngineHost.RunUntil(() => Saved.totalShotgunBullet == 1000, 1000, 0.1f));
        Assert.Equal(new[] { "ACHIEVEMENT_ID_02", "ACHIEVEMENT_ID_16" }, unlocked.Distinct().OrderBy(id => id));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void HummerLaunchesThreeRocketsFromItsSlotsReloadsThemAndWaitsFiveSeconds()
    {
        GameObject car = Play(LevelScene.Truck.Hummer, 2);
        Saved.totalRocketFiered = 997;
        Transform launcher = car.transform.Find("RocketLauncher");
        System.Func<bool[]> launched = () => launcher.Cast<Transform>().Select(slot => slot.Cast<Transform>().Any(r => r.GetComponent<MoverMissile>().enabled)).ToArray();
        System.Func<int[]> parked = () => launcher.Cast<Transform>().Select(slot => slot.Cast<Transform>().Count(r => !r.GetComponent<MoverMissile>().enabled)).ToArray();
        float shot = SecondFire();

        // A launched rocket gets a body, its collider and flame, and flies ahead.
        Transform first = launcher.GetChild(0).GetChild(0);
        Assert.True(first.GetComponent<Rigidbody>() && first.GetComponent<Collider>().enabled && first.GetChild(0).gameObject.activeSelf);
        Assert.Equal(new[] { true, false, false, false, false, false }, launched());
        Assert.Equal(100f, X("SecondCooldownIndicator"));
        EngineHost.RunFor(0.65f);
        Assert.Equal(new[] { true, true, true, false, false, false }, launched());
        Assert.True(first.position.z > 40f);
        Assert.Equal(1000, Saved.totalRocketFiered);
        Assert.Equal(new[] { "ACHIEVEMENT_ID_04" }, unlocked.Distinct());

        // 3 s after the salvo the three slots are refilled, one every 0.3 s.
        EngineHost.RunFor(2.9f);
        Assert.Equal(new[] { 0, 0, 0, 1, 1, 1 }, parked());
        Assert.True(EngineHost.RunUntil(() => parked()[2] == 1, 60, Time.fixedDeltaTime));
        Assert.InRange(Time.time - shot, 4.2f, 4.3f);
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 1 }, parked());

        // Held, the next salvo goes 5 s after the first, from the next slots.
        Assert.True(EngineHost.RunUntil(() => Saved.totalRocketFiered == 1001, 100, Time.fixedDeltaTime));
        Assert.InRange(Time.time - shot, 5f, 5.1f);
        Assert.Equal(new[] { 1, 1, 1, 0, 1, 1 }, parked());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void DrillFiresAMortarShellAndRecoilsThenWaitsFiveSeconds()
    {
        GameObject car = Play(LevelScene.Truck.Drill, 2);
        Saved.totalMortarFiered = 499;
        Transform gun = car.transform.Find("GunFront");
        float shot = SecondFire();

        Transform mortar = Fired("Mortar(Clone)(Clone)").Single();
        Assert.Equal(gun.Find("MuzzleFlash").position, mortar.position);
        Assert.Equal(100f, X("SecondCooldownIndicator"));
        Assert.Equal(new[] { "ACHIEVEMENT_ID_03" }, unlocked);
        // The barrel kicks up 0.2 and returns.
        Assert.True(EngineHost.RunUntil(() => gun.localPosition.y >= 0.2f, 30));
        Assert.True(EngineHost.RunUntil(() => gun.localPosition.y == 0f, 30));

        Assert.True(EngineHost.RunUntil(() => Saved.totalMortarFiered == 501, 300, Time.fixedDeltaTime));
        Assert.InRange(Time.time - shot, 5f, 5.1f);
        Assert.Empty(EngineHost.Exceptions);
    }
}
