// Stand-in for the BepInEx plug-in loader: the plug-in attribute and base class, and a loader that
// finds the plug-ins of an assembly and adds each to a kept object, as the real loader does.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace BepInEx
{
    [AttributeUsage(AttributeTargets.Class)]
    public class BepInPlugin : Attribute
    {
        public string GUID { get; }
        public string Name { get; }
        public string Version { get; }
        public BepInPlugin(string guid, string name, string version) { GUID = guid; Name = name; Version = version; }
    }

    public abstract class BaseUnityPlugin : MonoBehaviour { }
}

namespace BepInEx.Bootstrap
{
    public static class Chainloader
    {
        public static readonly List<BaseUnityPlugin> Plugins = new List<BaseUnityPlugin>();

        /// <summary>Adds every [BepInPlugin] class of the assembly, internal ones too, to one object
        /// kept across scenes.</summary>
        public static void LoadPlugins(Assembly assembly)
        {
            var manager = new GameObject("BepInEx_Manager");
            UnityEngine.Object.DontDestroyOnLoad(manager);
            foreach (Type type in assembly.GetTypes().Where(t => typeof(BaseUnityPlugin).IsAssignableFrom(t) && t.GetCustomAttribute<BepInPlugin>() != null))
            {
                BepInPlugin info = type.GetCustomAttribute<BepInPlugin>();
                Console.WriteLine("[BepInEx] Loading [" + info.Name + " " + info.Version + "]");
                Plugins.Add((BaseUnityPlugin)manager.AddComponent(type));
            }
        }
    }
}

namespace BepInEx.Configuration { internal class Marker { } }
namespace BepInEx.Logging { internal class Marker { } }
