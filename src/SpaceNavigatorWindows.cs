/*
 * Reads a 3D mouse through the TDxInput COM device on Windows and turns its sensor readings into a
 * Unity translation and rotation. A single shared instance is created lazily through SubInstance,
 * which connects the device in its constructor. Both getters read the sensor through that shared
 * instance, apply the per-axis locks from the base class, and pick play-mode or edit-mode
 * sensitivity. Dispose disconnects the device and clears the shared instance, so the next
 * SubInstance access builds and connects a new one.
 */
using System.Runtime.InteropServices;
using TDx.TDxInput;
using UnityEngine;
using Device = TDx.TDxInput.Device;

internal class SpaceNavigatorWindows : SpaceNavigator
{
    private readonly Sensor _sensor;
    private readonly Device _device;
    private static SpaceNavigatorWindows _subInstance;

    /// <summary>
    /// Construction never throws a COMException; the exception is only logged, and _sensor stays
    /// null if creating the device failed.
    /// </summary>
    private SpaceNavigatorWindows()
    {
        try
        {
            if (_device == null)
            {
                // Creates the COM device and keeps its Sensor; both fields are readonly, so only
                // this constructor can set them.
                _device = new DeviceClass();
                _sensor = _device.Sensor;
            }

            if (!_device.IsConnected)
            {
                _device.Connect();
            }
        }
        catch (COMException e)
        {
            Debug.Log(e.ToString());
        }
    }

    public override Vector3 GetTranslation()
    {
        // Uses PlayTransSens while the application is playing and TransSens in the editor
        // otherwise.
        var tempSens = Application.isPlaying ? PlayTransSens : TransSens;

        // A null sensor means device creation failed, so no movement is reported.
        if (SubInstance._sensor == null) return Vector3.zero;

        // An axis reads 0 when its own lock or LockTranslationAll is set, and Z's sign is flipped
        // relative to the sensor. Scaling example: sensor X of 100 with sensitivity 2 gives
        // 100*2*.001 = 0.2.
        return new Vector3(
            (LockTranslationX || LockTranslationAll)
                ? 0
                : (float) SubInstance._sensor.Translation.X,
            (LockTranslationY || LockTranslationAll)
                ? 0
                : (float) SubInstance._sensor.Translation.Y,
            (LockTranslationZ || LockTranslationAll)
                ? 0
                : (float) -SubInstance._sensor.Translation.Z)*tempSens*.001f;
    }

    public override Quaternion GetRotation()
    {
        var tempSens = Application.isPlaying
                           ? PlayRotSens
                           : RotSens;

        // With no sensor, the identity rotation is returned, meaning no turn.
        if (SubInstance._sensor == null) return Quaternion.identity;
        // The angle is the sensor's rotation angle times the chosen sensitivity times
        // RotSensScale. The axis uses the sensor's X and Y with flipped signs and Z unchanged, and
        // any locked component is zeroed.
        return Quaternion.AngleAxis(
            (float) SubInstance._sensor.Rotation.Angle*tempSens*RotSensScale,
            new Vector3
                (
                (LockRotationX || LockRotationAll)
                    ? 0
                    : (float) -SubInstance._sensor.Rotation.X,
                (LockRotationY || LockRotationAll)
                    ? 0
                    : (float) -SubInstance._sensor.Rotation.Y,
                (LockRotationZ || LockRotationAll)
                    ? 0
                    : (float) SubInstance._sensor.Rotation.Z));
    }

    /// <summary>
    /// Lazily creates the shared instance on first access; later accesses return the same object
    /// until Dispose clears it.
    /// </summary>
    public static SpaceNavigatorWindows SubInstance
    {
        get { return _subInstance ?? (_subInstance = new SpaceNavigatorWindows()); }
    }

    /// <summary>
    /// Acts only when the device exists and is connected. A COMException while disconnecting is
    /// logged as an error, not rethrown.
    /// </summary>
    public override void Dispose()
    {
        try
        {
            if (_device != null && _device.IsConnected)
            {
                _device.Disconnect();
                // Clearing the shared reference makes the next SubInstance access construct and
                // reconnect a fresh device.
                _subInstance = null;
                System.GC.Collect();
            }
        }
        catch (COMException e)
        {
            Debug.LogError(e.ToString());
        }
    }
}
