// Stand-in for the Unity engine and the BepInEx mod loader.
using System;

namespace UnityEngine
{
    public class MonoBehaviour
    {
    }

    public struct Vector2(float x, float y)
    {
        public float x = x, y = y;
    }
}

namespace BepInEx
{
    public class BepInPlugin(string GUID, string Name, string Version) : Attribute
    {
        public string GUID = GUID;
    }

    public class BaseUnityPlugin : UnityEngine.MonoBehaviour
    {
        protected Logging.ManualLogSource Logger { get; } = new();
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        /// <summary>
        /// Errors go straight to standard error; BepInEx passes them to its log listeners.
        /// </summary>
        public void LogError(object data) => Console.Error.WriteLine(data);
    }
}
