// Stand-in for the 3D mouse package's SpaceNavigator base class: the device-independent front
// that a platform backend (the game's SpaceNavigatorWindows) implements.
using System;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The 3D mouse as the game reads it: static Translation and Rotation, read each time from the
/// platform backend, with shared sensitivities and axis locks. The backend is the concrete
/// subclass that exposes a static SubInstance property; with none loaded, the mouse stands still.
/// </summary>
public abstract class SpaceNavigator : IDisposable
{
    // Sensitivities: Trans/Rot in the editor, PlayTrans/PlayRot in play mode. RotSensScale turns
    // the driver's rotation angle into degrees.
    public static float TransSens = 1f;
    public static float PlayTransSens = 1f;
    public static float RotSens = 1f;
    public static float PlayRotSens = 1f;
    public static float RotSensScale = 0.001f;

    // Axis locks: a locked axis reads zero.
    public static bool LockTranslationX;
    public static bool LockTranslationY;
    public static bool LockTranslationZ;
    public static bool LockTranslationAll;
    public static bool LockRotationX;
    public static bool LockRotationY;
    public static bool LockRotationZ;
    public static bool LockRotationAll;

    private static PropertyInfo backendProperty;
    private static bool backendSearched;

    public static Vector3 Translation
    {
        get
        {
            SpaceNavigator backend = Backend();
            return backend != null ? backend.GetTranslation() : Vector3.zero;
        }
    }

    public static Quaternion Rotation
    {
        get
        {
            SpaceNavigator backend = Backend();
            return backend != null ? backend.GetRotation() : Quaternion.identity;
        }
    }

    public abstract Vector3 GetTranslation();

    public abstract Quaternion GetRotation();

    public abstract void Dispose();

    /// <summary>
    /// The backend's current instance, asked for on every read because the backend may drop and
    /// rebuild it (as after Dispose).
    /// </summary>
    private static SpaceNavigator Backend()
    {
        if (!backendSearched)
        {
            backendSearched = true;
            backendProperty = FindBackendProperty();
        }
        return backendProperty != null ? (SpaceNavigator)backendProperty.GetValue(null, null) : null;
    }

    private static PropertyInfo FindBackendProperty()
    {
        foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            Type[] types;
            try
            {
                types = assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException e)
            {
                types = e.Types;
            }
            foreach (Type type in types)
            {
                if (type == null || type.IsAbstract || !type.IsSubclassOf(typeof(SpaceNavigator)))
                {
                    continue;
                }
                PropertyInfo property = type.GetProperty("SubInstance",
                    BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static);
                if (property != null && typeof(SpaceNavigator).IsAssignableFrom(property.PropertyType))
                {
                    return property;
                }
            }
        }
        return null;
    }
}
