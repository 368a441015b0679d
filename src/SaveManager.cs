/*
 * Stores one SavedProperties object in PlayerPrefs as Base64 text of its binary serialization.
 * Save serializes and writes it under a single key. Load reads it back, returning defaults when
 * the key is absent, and DeserializeProperties raises onLoadingDone with the outcome. The nested
 * binder limits which types deserialization may create to this assembly's types and a fixed set of
 * system types.
 */
using System;
using System.IO;
using System.Reflection;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;

public class SaveManager : ISave<SavedProperties>
{
    string saveKey = "serializedData";

    public event LoadingDone onLoadingDone;

    public void TriggerLoadingDoneEvent(LoadMessages errorMessage)
    {
        if (onLoadingDone != null)
            onLoadingDone.Invoke(errorMessage);
    }

    public void Save(SavedProperties dataToSave)
    {
        string serialized = SerializeProperties(dataToSave);
        PlayerPrefs.SetString(saveKey, serialized);
    }

    public SavedProperties Load()
    {
        SavedProperties properties = new SavedProperties();
        // With no key, defaults are returned and no loading event is raised.
        if (!PlayerPrefs.HasKey(saveKey))
        {
            Debug.Log("Error: " + saveKey + " does not exist-> set default value ");
        }
        else
        {
            string content = PlayerPrefs.GetString(saveKey);
            properties = DeserializeProperties(content);
        }
        return properties;
    }

    public string SerializeProperties(SavedProperties dataToSave)
    {
        MemoryStream stream = new MemoryStream();
        BinaryFormatter formatter = new BinaryFormatter();
        formatter.Binder = new VersionDeserializationBinder();
        // A serialization failure is only logged. Whatever the stream holds is still encoded and
        // returned.
        try
        {
            formatter.Serialize(stream, dataToSave);
        }
        catch
        {
            DebugMessages.Write(" Serialization error");
        }
        return Convert.ToBase64String(stream.GetBuffer());
    }

    /// <summary>
    /// Raises SUCCESS or ERROR before returning. Corrupt data, invalid Base64 included, yields
    /// default properties.
    /// </summary>
    public SavedProperties DeserializeProperties(string content)
    {
        BinaryFormatter formatter = new BinaryFormatter();
        formatter.Binder = new VersionDeserializationBinder();
        SavedProperties properties = new SavedProperties();
        try
        {
            MemoryStream stream = new MemoryStream(Convert.FromBase64String(content));
            properties = formatter.Deserialize(stream) as SavedProperties;
            TriggerLoadingDoneEvent(LoadMessages.SUCCESS);
        }
        catch
        {
            DebugMessages.Write(" Deserialization error");
            TriggerLoadingDoneEvent(LoadMessages.ERROR);
        }
        return properties;
    }

    public sealed class VersionDeserializationBinder : SerializationBinder
    {
        /// <summary>
        /// Resolves the name first against the executing assembly, then against the assembly named
        /// in the data. Missing names, unresolved types and disallowed types throw, and
        /// DeserializeProperties turns that into ERROR with defaults.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (!string.IsNullOrEmpty(assemblyName) && !string.IsNullOrEmpty(typeName))
            {
                Assembly executingAssembly = Assembly.GetExecutingAssembly();
                Type type = Type.GetType(string.Format("{0}, {1}", typeName, executingAssembly.FullName));
                if (type == null)
                    type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName));
                if (type == null || !IsAllowedType(type, executingAssembly))
                    throw new SerializationException("Unexpected type in saved data: " + typeName);
                return type;
            }
            throw new SerializationException("Missing type information in saved data");
        }

        private static bool IsAllowedType(Type type, Assembly executingAssembly)
        {
            // Arrays are judged by their element type, and generic types by every argument plus
            // their definition. For example, List<int> passes because its namespace is
            // System.Collections.Generic and int is primitive, while Dictionary<string, Type>
            // fails on Type.
            if (type.IsArray)
                return IsAllowedType(type.GetElementType(), executingAssembly);
            if (type.IsGenericType)
            {
                foreach (Type argument in type.GetGenericArguments())
                {
                    if (!IsAllowedType(argument, executingAssembly))
                        return false;
                }
                return type.Assembly == executingAssembly
                    || type.Namespace == "System.Collections.Generic"
                    || type.GetGenericTypeDefinition() == typeof(Nullable<>);
            }
            if (type.Assembly == executingAssembly)
                return true;
            return type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(decimal)
                || type == typeof(DateTime) || type == typeof(TimeSpan);
        }
    }
}
