/*
 * Plays a level with the buggy and drives it through keys, on-screen buttons, set wheel speeds and
 * moved positions. After each change it reads back the input flags, each wheel collider's motor
 * and brake torque, the body's spin and the saved records. Play from the base class brings the
 * level up. Every later step changes key, wheel or transform state, runs frames through EngineHost
 * and asserts what the car's scripts wrote in between. Saved points at the SavedProperties the
 * game writes, so air time and flip counts can be seeded before a run and read after it.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DriveTests : LevelPlayTest
{
    /// <summary>
    /// Reads the six flags in the same order as the test's key and button arrays, so index i names
    /// one control in all three.
    /// </summary>
    static bool[] Flags(UserInput input)
    {
        return new[] { input.up, input.down, input.left, input.right, input.fire, input.secondFire };
    }

    /// <summary>
    /// Gives true only at index i. Only(-1) gives six false values, the state with nothing held.
    /// </summary>
    static bool[] Only(int i)
    {
        return Enumerable.Range(0, 6).Select(j => j == i).ToArray();
    }

    [Fact]
    public void KeysAndButtonsDriveBrakeReverseAndTiltInTheAirWhereFlipsAndAirTimeCount()
    {
        GameObject car = Play(LevelScene.Truck.Buggy, 0);
        UserInput input = car.GetComponent<PlayerInputController>().GetInput();
        KeyCode[] keys = { KeyCode.UpArrow, KeyCode.DownArrow, KeyCode.LeftArrow, KeyCode.RightArrow, KeyCode.Space, KeyCode.LeftAlt };
        string[] buttons = { "Up", "Down", "Left", "Right", "Fire", "SecondFire" };
        // Each control is held alone and released before the next one, so a flag left set shows up
        // in the next Only(-1) check. A key needs a frame before it is read, while the button
        // asserts follow the Button call directly.
        for (int i = 0; i < keys.Length; i++)
        {
            Input.SetKey(keys[i], true);
            EngineHost.RunFrame();
            Assert.Equal(Only(i), Flags(input));
            Input.SetKey(keys[i], false);
            EngineHost.RunFrame();
            Assert.Equal(Only(-1), Flags(input));
            Button(buttons[i] + "Button_InGameInterface", true);
            Assert.Equal(Only(i), Flags(input));
            Button(buttons[i] + "Button_InGameInterface", false);
            Assert.Equal(Only(-1), Flags(input));
        }

        // The engine (40) drives every wheel until the rear wheels turn at 300 rpm on average.
        WheelCollider[] wheels = car.GetComponentsInChildren<WheelCollider>();
        WheelCollider rearLeft = wheels.Single(w => w.name == "ColliderRL"), rearRight = wheels.Single(w => w.name == "ColliderRR");
        Input.SetKey(KeyCode.UpArrow, true);
        EngineHost.RunFor(0.1f);
        Assert.All(wheels, w => Assert.Equal(40f, w.motorTorque));
        // These two speeds average exactly 300 rpm, so the drive stops at the limit itself, not
        // only above it.
        rearLeft.rpm = 250f;
        rearRight.rpm = 350f;
        EngineHost.RunFor(0.1f);
        Assert.All(wheels, w => Assert.Equal(0f, w.motorTorque));
        // Down brakes (80), after 3 s it reverses at half the drive down to -75 rpm.
        rearLeft.rpm = rearRight.rpm = 0f;
        Input.SetKey(KeyCode.UpArrow, false);
        Input.SetKey(KeyCode.DownArrow, true);
        // 2.9 s is still under the 3 s of holding Down, so the wheels only brake. The next 0.2 s
        // crosses 3 s and gives -20, half the drive of 40.
        EngineHost.RunFor(2.9f);
        Assert.All(wheels, w => Assert.Equal(new[] { 0f, 80f }, new[] { w.motorTorque, w.brakeTorque }));
        EngineHost.RunFor(0.2f);
        Assert.All(wheels, w => Assert.Equal(new[] { -20f, 0f }, new[] { w.motorTorque, w.brakeTorque }));
        // -80 rpm is below the -75 rpm limit, so the reverse drive drops to zero.
        rearLeft.rpm = rearRight.rpm = -80f;
        EngineHost.RunFor(0.1f);
        Assert.All(wheels, w => Assert.Equal(0f, w.motorTorque));
        Input.SetKey(KeyCode.DownArrow, false);

        // Left and right tilt the car only once its wheels' rays miss the road; it keeps to x = 0.
        Rigidbody body = car.GetComponent<Rigidbody>();
        Input.SetKey(KeyCode.LeftArrow, true);
        EngineHost.RunFor(0.1f);
        Assert.Equal(0f, body.angularVelocity.x);
        // Height 10 lifts the wheels off the road. x = 3 is off the line, so the same step also
        // shows the car pulled back to x = 0.
        car.transform.position = new Vector3(3f, 10f, 50f);
        EngineHost.RunFrame(Time.fixedDeltaTime);
        // The expected spin is -30000 times one fixed step, divided by the mass, compared to four
        // decimal places.
        Assert.Equal(-30000f * Time.fixedDeltaTime / body.mass, body.angularVelocity.x, 4);
        Assert.Equal(new Vector3(0f, 10f, 50f), car.transform.position);
        Input.SetKey(KeyCode.LeftArrow, false);
        Input.SetKey(KeyCode.RightArrow, true);
        EngineHost.RunFor(0.1f);
        Assert.True(body.angularVelocity.x > 0f);
        Input.SetKey(KeyCode.RightArrow, false);

        // The time in the air is kept on landing when it is the longest.
        Saved.timeInAir = 1f;
        EngineHost.RunFor(3f);
        Assert.Equal(1f, Saved.timeInAir);
        car.transform.position = new Vector3(0f, 0f, 50f);
        EngineHost.RunFrame(Time.fixedDeltaTime);
        // The car has been in the air since it was lifted for the tilt checks, so the kept time is
        // the 3 s run plus those earlier frames.
        Assert.InRange(Saved.timeInAir, 3.1f, 3.3f);

        // Turning past 210..220 degrees and on above 320 is a front flip, below 30 a back flip.
        Saved.totalFrontFlip = Saved.totalBackFlip = 9;
        car.transform.position = new Vector3(0f, 10f, 50f);
        // 215 then 330 makes a front flip and 215 then 10 a back flip. The last 330 has no 215
        // before it and adds nothing, so each count goes from 9 to 10.
        foreach (float pitch in new[] { 215f, 330f, 215f, 10f, 330f })
        {
            car.transform.rotation = Quaternion.Euler(pitch, 0f, 0f);
            EngineHost.RunFor(0.1f);
        }
        Assert.Equal(10, Saved.totalFrontFlip);
        Assert.Equal(10, Saved.totalBackFlip);
        // 3 s in the air, 10 back flips, 10 front flips.
        Assert.Equal(new[] { "ACHIEVEMENT_ID_05", "ACHIEVEMENT_ID_13", "ACHIEVEMENT_ID_14" }, unlocked.Distinct().OrderBy(id => id));
        Assert.Empty(EngineHost.Exceptions);
    }

    [Fact]
    public void AFourWheeledTruckDrivesOnItsFourWheels()
    {
        // The callback removes the two middle wheel colliders before play, leaving four wheels,
        // and each of them must still get the full drive.
        GameObject car = Play(LevelScene.Truck.Buggy, 0, () =>
        {
            Object.DestroyImmediate(GameObject.Find("ColliderML"));
            Object.DestroyImmediate(GameObject.Find("ColliderMR"));
        });
        Input.SetKey(KeyCode.UpArrow, true);
        EngineHost.RunFor(0.1f);
        WheelCollider[] wheels = car.GetComponentsInChildren<WheelCollider>();
        Assert.Equal(4, wheels.Length);
        Assert.All(wheels, w => Assert.Equal(40f, w.motorTorque));
        Assert.Empty(EngineHost.Exceptions);
    }

    static SavedProperties Saved
    {
        get { return LevelScene.Saved; }
    }
}
