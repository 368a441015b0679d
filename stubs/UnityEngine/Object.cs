// Stand-in for UnityEngine.Object: names, destruction (deferred to the end of the frame), the
// engine's "fake null", Instantiate that clones a whole hierarchy, and DontDestroyOnLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int nextInstanceId = 1;

        [NonSerialized] internal bool destroyed;
        [NonSerialized] readonly int instanceId = nextInstanceId++;
        string objectName = string.Empty;

        public virtual string name
        {
            get { return objectName; }
            set { objectName = value; }
        }

        static bool IsNull(Object obj)
        {
            return ReferenceEquals(obj, null) || obj.destroyed;
        }

        public static implicit operator bool(Object obj)
        {
            return !IsNull(obj);
        }

        public static bool operator ==(Object a, Object b)
        {
            if (IsNull(a) || IsNull(b))
                return IsNull(a) && IsNull(b);
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b)
        {
            return !(a == b);
        }

        public override bool Equals(object other)
        {
            Object obj = other as Object;
            if (obj == null && other != null && !(other is Object))
                return false;
            return this == obj;
        }

        public override int GetHashCode()
        {
            return instanceId;
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        /// <summary>
        /// Marks the object for destruction at the end of this frame, or after t seconds of scaled
        /// time.
        /// </summary>
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj))
                return;
            EngineHost.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj))
                return;
            obj.DestroyNow();
        }

        internal virtual void DestroyNow()
        {
            destroyed = true;
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject gameObject = target as GameObject;
            if (target is Component)
                gameObject = ((Component)target).gameObject;
            if (gameObject)
                gameObject.transform.root.gameObject.keptOnLoad = true;
        }

        public static Object Instantiate(Object original)
        {
            if (IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            return Cloner.Clone(original, null);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            if (IsNull(original))
                throw new ArgumentException("The Object you want to instantiate is null.");
            return Cloner.Clone(original, t =>
            {
                t.position = position;
                t.rotation = rotation;
            });
        }

        /// <summary>The array's element type is the type asked for, as the engine makes it.</summary>
        public static Object[] FindObjectsOfType(Type type)
        {
            Object[] found = EngineHost.LiveObjects()
                .Where(go => go.activeInHierarchy)
                .SelectMany(go => go.components)
                .Where(c => type.IsInstanceOfType(c))
                .ToArray();
            Object[] typed = (Object[])Array.CreateInstance(type, found.Length);
            Array.Copy(found, typed, found.Length);
            return typed;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            return FindObjectsOfType(typeof(T)).Cast<T>().ToArray();
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            return FindObjectsOfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Copies a GameObject hierarchy (or a component's whole object) the way the engine does:
        /// serialized fields are copied and every reference into the copied hierarchy is pointed
        /// at the copy; the copies then wake as new objects do.
        /// </summary>
        static class Cloner
        {
            public static Object Clone(Object original, Action<Transform> place)
            {
                Component component = original as Component;
                GameObject source = component ? component.gameObject : original as GameObject;
                if (!source)
                {
                    Object copy = (Object)Activator.CreateInstance(original.GetType(), true);
                    CopyFields(original, copy, new Dictionary<Object, Object>());
                    copy.name = original.name + "(Clone)";
                    return copy;
                }

                Dictionary<Object, Object> map = new Dictionary<Object, Object>();
                GameObject root = CloneObject(source, null, map);
                foreach (KeyValuePair<Object, Object> pair in map.ToList())
                {
                    if (pair.Key is Component && !(pair.Key is Transform))
                        CopyFields(pair.Key, pair.Value, map);
                }
                root.name = source.name + "(Clone)";
                root.transform.position = source.transform.position;
                root.transform.rotation = source.transform.rotation;
                if (place != null)
                    place(root.transform);
                EngineHost.Wake(root);
                return component ? map[component] : root;
            }

            static GameObject CloneObject(GameObject source, Transform parent, Dictionary<Object, Object> map)
            {
                GameObject copy = new GameObject(source.name, source.activeSelf);
                copy.tag = source.tag;
                copy.layer = source.layer;
                map[source] = copy;
                map[source.transform] = copy.transform;
                if (parent != null)
                    copy.transform.SetParent(parent, false);
                copy.transform.CopyPlacement(source.transform);
                foreach (Component c in source.components)
                {
                    if (c is Transform)
                        continue;
                    Component clone = (Component)Activator.CreateInstance(c.GetType(), true);
                    copy.Attach(clone);
                    map[c] = clone;
                }
                foreach (Transform child in source.transform.children)
                    CloneObject(child.gameObject, copy.transform, map);
                return copy;
            }

            static IEnumerable<FieldInfo> Fields(Type type)
            {
                for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        yield return f;
                }
            }

            static bool Serialized(FieldInfo field, bool engineType)
            {
                if (field.IsDefined(typeof(NonSerializedAttribute), false) || field.IsInitOnly || field.FieldType.IsSubclassOf(typeof(Delegate)))
                    return false;
                if (engineType)
                    return true;
                return field.IsPublic || field.IsDefined(typeof(SerializeField), true);
            }

            static void CopyFields(Object from, Object to, Dictionary<Object, Object> map)
            {
                bool engineType = from.GetType().Assembly == typeof(Object).Assembly;
                foreach (FieldInfo field in Fields(from.GetType()))
                {
                    if (field.DeclaringType == typeof(Behaviour) || !Serialized(field, engineType))
                        continue;
                    field.SetValue(to, CopyValue(field.GetValue(from), map));
                }
                Behaviour behaviour = from as Behaviour;
                if (behaviour != null)
                    ((Behaviour)to).enabledFlag = behaviour.enabledFlag;
            }

            static object CopyValue(object value, Dictionary<Object, Object> map)
            {
                Object obj = value as Object;
                if (!ReferenceEquals(obj, null))
                {
                    Object mapped;
                    return map.TryGetValue(obj, out mapped) ? mapped : obj;
                }
                Array array = value as Array;
                if (array != null)
                {
                    Array copy = (Array)array.Clone();
                    for (int i = 0; i < copy.Length; i++)
                        copy.SetValue(CopyValue(copy.GetValue(i), map), i);
                    return copy;
                }
                IList list = value as IList;
                if (list != null && value.GetType().IsGenericType)
                {
                    IList copy = (IList)Activator.CreateInstance(value.GetType());
                    foreach (object item in list)
                        copy.Add(CopyValue(item, map));
                    return copy;
                }
                // Any other value is shared by reference with the original, including instances of
                // plain serializable classes, which Unity would deep-copy into the clone.
                return value;
            }
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute
    {
    }
}
