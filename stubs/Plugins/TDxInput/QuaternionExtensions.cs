// Stand-in for the 3D mouse package's quaternion helpers: Yaw() and Pitch() of a rotation.
using System;
using UnityEngine;

/// <summary>
/// Angles of a rotation taken apart in Unity's order (yaw about Y, then pitch about X, then roll
/// about Z), in radians.
/// </summary>
public static class QuaternionExtensions
{
    /// <summary>
    /// The turn about the vertical (Y) axis, in radians.
    /// </summary>
    public static float Yaw(this Quaternion q)
    {
        return (float)Math.Atan2(2.0 * (q.w * q.y + q.x * q.z), 1.0 - 2.0 * (q.x * q.x + q.y * q.y));
    }

    /// <summary>
    /// The tilt about the sideways (X) axis, in radians.
    /// </summary>
    public static float Pitch(this Quaternion q)
    {
        double sine = 2.0 * (q.w * q.x - q.y * q.z);
        return (float)Math.Asin(Math.Max(-1.0, Math.Min(1.0, sine)));
    }
}
