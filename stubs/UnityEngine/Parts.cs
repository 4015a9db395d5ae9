// Stand-in for the Unity engine (UnityEngine): physics bodies, renderers, assets, scenes, events
// and the two UI pieces the plug-in touches.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum ForceMode { Force, Impulse }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        /// <summary>
        /// Nothing integrates velocity, so forces never move the transform; in Unity the physics
        /// step moves the body by it.
        /// </summary>
        [NonSerialized] public Vector3 velocity;
        public Vector3 position => transform.position;
        public Quaternion rotation => transform.rotation;

        public void AddForce(Vector3 force, ForceMode mode = ForceMode.Force) =>
            velocity += force / mass * (mode == ForceMode.Impulse ? 1f : Time.fixedDeltaTime);
    }

    public class Collider : Component { }

    public class CapsuleCollider : Collider { }

    public class Collision
    {
        readonly Collider other;
        internal Collision(Collider other) => this.other = other;
        public GameObject gameObject => other.gameObject;
        public Rigidbody rigidbody => other.GetComponentInParent<Rigidbody>();
    }

    public class Material : Object { }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public Material[] materials = new Material[0];
    }

    public class MeshRenderer : Renderer { }
    public class SkinnedMeshRenderer : Renderer { }
    public class ParticleSystemRenderer : Renderer { }

    public static class Resources
    {
        /// <summary>Every live object of the type: assets, inactive and pooled ones included.</summary>
        public static T[] FindObjectsOfTypeAll<T>() where T : Object => Object.all.OfType<T>().Where(o => o).ToArray();
    }

    public class AssetBundle : Object
    {
        internal readonly List<Object> assets = new List<Object>();

        /// <summary>Reads a bundle in the stand-in's plain text format (see AssetText).</summary>
        public static AssetBundle LoadFromStream(System.IO.Stream stream)
        {
            var bundle = new AssetBundle();
            bundle.assets.AddRange(AssetText.Read(new System.IO.StreamReader(stream).ReadToEnd(), out string name));
            bundle.name = name;
            return bundle;
        }

        public T[] LoadAllAssets<T>() where T : Object =>
            assets.OfType<T>().Concat(assets.OfType<GameObject>().SelectMany(g => g.GetComponents<T>())).ToArray();

        public T LoadAsset<T>(string name) where T : Object => LoadAllAssets<T>().FirstOrDefault(a => a.name == name);
    }

    namespace SceneManagement
    {
        public enum LoadSceneMode { Single }

        public struct Scene
        {
            internal int handle;
            public string name { get; internal set; }
            public GameObject[] GetRootGameObjects() { int h = handle; return EngineHost.SceneRoots().Where(g => g.scene == h).ToArray(); }
        }

        public static class SceneManager
        {
            internal static Scene active = new Scene { name = "Main", handle = 1 };

            public static event Events.UnityAction<Scene, LoadSceneMode> sceneLoaded;

            /// <summary>What fills each scene when it loads; the host and the game stand-in register them.</summary>
            public static readonly Dictionary<string, Action<Scene>> builders = new Dictionary<string, Action<Scene>>();

            /// <summary>Unloads the scene's objects (not those kept with DontDestroyOnLoad or a DontSave
            /// flag), builds the new one, then raises sceneLoaded.</summary>
            public static void LoadScene(string sceneName)
            {
                // All of this happens at once, sceneLoaded included, before LoadScene returns;
                // Unity completes a LoadScene call on the next frame.
                foreach (GameObject root in EngineHost.SceneRoots())
                    if (!root.dontDestroy && (root.hideFlags & HideFlags.DontSave) == 0) EngineHost.Remove(root);
                active = new Scene { name = sceneName, handle = active.handle + 1 };
                if (builders.TryGetValue(sceneName, out Action<Scene> build)) build(active);
                sceneLoaded?.Invoke(active, LoadSceneMode.Single);
            }
        }
    }

    namespace Events
    {
        public delegate void UnityAction();
        public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

        [Serializable]
        public class UnityEvent
        {
            [NonSerialized] List<UnityAction> listeners;
            public void AddListener(UnityAction call) => (listeners ??= new List<UnityAction>()).Add(call);
            public void Invoke() { foreach (UnityAction a in listeners?.ToArray() ?? new UnityAction[0]) a(); }
        }
    }

    namespace UI
    {
        public class Button : Behaviour { }
        public class Image : Behaviour { public Sprite sprite; }
    }
}
