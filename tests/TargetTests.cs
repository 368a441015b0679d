using System.Linq;
using UnityEngine;
using Xunit;

public class TargetTests : LevelPlayTest
{
    static SavedProperties Saved
    {
        get { return LevelScene.Saved; }
    }

    /// <summary>An enemy launcher turned so that it fires along -z, toward the truck.</summary>
    static T Launcher<T>(float z, Vector3 marker) where T : MonoBehaviour
    {
        T launcher = LevelScene.Launcher<T>(typeof(T).Name + "Site", new Vector3(0f, 1.5f, z), marker);
        launcher.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
        return launcher;
    }

    [Fact]
    public void BulletsWearTargetsAndEnemyRocketsDownButNotThroughAWall()
    {
        TriggerEvent crate = null, shed = null;
        GameObject wall = null;
        GameObject car = Play(LevelScene.Truck.Buggy, 0, () =>
        {
            crate = LevelScene.Target("Crate", new Vector3(0f, 1f, 30f), 10);
            shed = LevelScene.Target("Shed", new Vector3(10f, 1f, 60f), 10);
            wall = new GameObject("Wall");
            wall.layer = LevelScene.T4MObjLayer;
            wall.transform.position = new Vector3(5f, 2f, 50f);
            wall.AddComponent<BoxCollider>().size = new Vector3(20f, 4f, 1f);
        });
        Saved.totalMissileDestroy = 99;

        // At weapon level 0 each volley is one bullet of 5 against the crate's 20.
        Input.SetKey(KeyCode.Space, true);
        Assert.True(EngineHost.RunUntil(() => crate.objectLife < 20, 60));
        Assert.Equal(15, crate.objectLife);
        Assert.True(EngineHost.RunUntil(() => !crate, 60));
        Assert.True(GameObject.Find("Crate").transform.Find("Wreck").gameObject.activeSelf);

        // The lock goes to the shed, but the wall between takes the shots until it is gone.
        EngineHost.RunFor(1f);
        Assert.Equal(Mathf.Atan2(10f, 60f) * Mathf.Rad2Deg, Heading(car), 1);
        Assert.Equal(20, shed.objectLife);
        wall.SetActive(false);
        Assert.True(EngineHost.RunUntil(() => !shed, 60));
        Input.SetKey(KeyCode.Space, false);

        // An enemy rocket is a target too: shot down before it reaches the truck, it counts.
        Launcher<RocketAuto>(90f, Vector3.zero);
        Assert.True(EngineHost.RunUntil(() => GameObject.Find("RocketAuto(Clone)") && GameObject.Find("RocketAuto(Clone)").transform.position.z < 60f, 300));
        Transform rocket = GameObject.Find("RocketAuto(Clone)").transform;
        Input.SetKey(KeyCode.Space, true);
        Assert.True(EngineHost.RunUntil(() => !rocket, 150));
        Assert.Equal(100, Saved.totalMissileDestroy);
        Assert.Equal(new[] { "ACHIEVEMENT_ID_18" }, unlocked.Distinct());
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void LaserBeamsThatEndInTheCountdownGoOnceItEnds()
    {
        ReachTitleScreen();
        LaserAuto laser = null;
        LevelScene.Register(12, 0, LevelScene.Truck.Hummer, () =>
        {
            laser = Launcher<LaserAuto>(200f, Vector3.zero);
            laser.delayTime = 1f;
            laser.timeToDestroy = 1.5f;
        });
        Saved.isTutorial = false;
        LevelScene.Load(12);

        // A beam comes every second and lasts 1.5 s; those that end in the countdown wait for it.
        EngineHost.RunFor(5.2f);
        Assert.True(laser.transform.childCount > 2);
        LevelScene.EndCounter();
        EngineHost.RunFor(3f);
        Assert.InRange(laser.transform.childCount, 1, 2);
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void EnemyFireInRangeAndTouchedTargetsHurtTheCarAndShakeTheCameraThatFollowsIt()
    {
        Transform marker = null;
        GameObject car = Play(LevelScene.Truck.Hummer, 0, () =>
        {
            Launcher<RocketAuto>(-20f, Vector3.zero);
            Launcher<RocketAuto>(40f, Vector3.zero);
            marker = Launcher<MortarAuto>(100f, new Vector3(0f, 0f, 3f)).transform.parent.Find("TargetHolder/Marker");
            Launcher<LaserAuto>(200f, Vector3.zero);
            LevelScene.Target("Crate", new Vector3(0f, 1f, 210f), 10);
        });
        Collider body = GameObject.Find("BodyCollider").GetComponent<Collider>();
        Transform camera = GameObject.Find("Main Camera").transform;
        // The save names a car that is not in the scene: the enemy fire finds the one that is.
        Saved.currentCar = 2;

        // Only the launcher ahead fires; its rocket hurts the truck it reaches (20 from level 5 on).
        Assert.True(EngineHost.RunUntil(() => GameObject.Find("RocketAuto(Clone)") && GameObject.Find("RocketAuto(Clone)").transform.position.z < 2.5f, 300));
        GameObject rocket = Object.FindObjectsOfType<DamageRocketAuto>().Single().gameObject;
        Assert.Equal(40f, rocket.transform.parent.position.z);
        rocket.SendMessage("OnCollisionEnter", new Collision(body, rocket.transform.position));
        Assert.Equal(80f, LevelController.carLife);
        Assert.True(CameraManagerFollow.cameraShake);

        // A mortar shell homes on its site's marker and hurts the truck within 5 of where it lands.
        Assert.True(EngineHost.RunUntil(() => marker.GetComponent<MeshRenderer>().enabled, 400));
        GameObject shell = GameObject.Find("MortarAuto(Clone)");
        shell.SendMessage("OnCollisionEnter", new Collision(body, marker.position));
        Assert.Equal(60f, LevelController.carLife);
        Assert.False(marker.GetComponent<MeshRenderer>().enabled);

        // The laser's beam reaches 60 ahead of it: 20 a second while the truck is in it.
        car.transform.position = new Vector3(0f, 0f, 150f);
        EngineHost.RunFor(1f);
        Assert.InRange(LevelController.carLife, 39.5f, 40.5f);

        // At top speed the camera settles 6 aside, 4 above and 8 behind the truck.
        car.transform.position = new Vector3(0f, 0f, 205f);
        car.GetComponent<Rigidbody>().velocity = new Vector3(0f, 0f, 20f);
        EngineHost.RunFor(2f);
        float life = LevelController.carLife;
        Vector3 spot = car.transform.position + new Vector3(6f, 4f, -8f);
        Assert.True(Vector3.Distance(spot, camera.position) < 1e-3f);

        // Touching a target costs its damage (10) and shakes the camera around its spot for 2 s.
        GameObject.Find("Crate").transform.Find("Trigger").SendMessage("OnTriggerEnter", body);
        Assert.Equal(life - 10f, LevelController.carLife);
        EngineHost.RunFor(0.5f);
        Assert.InRange(Vector3.Distance(spot, camera.position), 1e-4f, 0.09f);
        EngineHost.RunFor(1.6f);
        Assert.False(CameraManagerFollow.cameraShake);
        Assert.True(Vector3.Distance(spot, camera.position) < 1e-3f);
        Assert.Empty(EngineHost.Exceptions);
    }
}
