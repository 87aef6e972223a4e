// Stand-in for the Unity engine, with a frame loop, PlayerLoop.RunFrame. It draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using BigGustave;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        /// <summary>
        /// Unlike Unity, which copies the whole object with its components and children, this stub
        /// makes an empty object that keeps only the name plus "(Clone)" and the layer, and ignores
        /// position and rotation.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation, Transform parent)
        {
            var clone = new GameObject(original.name + "(Clone)") { layer = original.layer };
            parent.children.Add(clone.transform);
            return clone;
        }

        /// <summary>
        /// Empty here; Unity destroys the object at once.
        /// </summary>
        public static void DestroyImmediate(Object obj) { }
    }

    public class GameObject : Object
    {
        public int layer;
        public bool activeSelf = true;
        public readonly Transform transform;
        private readonly List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            if (activeSelf) PlayerLoop.Wake(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value)
        {
            // Unlike Unity, which calls Awake only once and calls OnDisable on deactivation, this
            // stub reruns Awake and OnEnable and queues Start again on each reactivation, and does
            // nothing on deactivation.
            if (value && !activeSelf) components.ForEach(PlayerLoop.Wake);
            activeSelf = value;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void StartCoroutine(IEnumerator routine)
        {
            if (routine.MoveNext()) PlayerLoop.coroutines.Add(routine);
        }
    }

    public static class PlayerLoop
    {
        internal static readonly List<IEnumerator> coroutines = new List<IEnumerator>();
        private static readonly List<Component> starting = new List<Component>();
        private static readonly List<Camera> cameras = new List<Camera>();

        internal static void Wake(Component component)
        {
            Call(component, "Awake");
            Call(component, "OnEnable");
            starting.Add(component);
            if (component is Camera camera) cameras.Add(camera);
        }

        public static void RunFrame()
        {
            var started = starting.ToList();
            starting.Clear();
            started.ForEach(component => Call(component, "Start"));
            foreach (var routine in coroutines.ToList())
            {
                if (routine.Current is WaitUntil wait && !wait.predicate()) continue;
                if (!routine.MoveNext()) coroutines.Remove(routine);
            }
            cameras.Where(camera => camera.enabled).ToList().ForEach(camera => Camera.onPostRender?.Invoke(camera));
        }

        private static void Call(Component component, string method) =>
            component.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(component, null);
    }

    public class Camera : Behaviour
    {
        public static Action<Camera> onPostRender;
        public RenderTexture targetTexture;
        public bool forceIntoRenderTexture;
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        public Texture2D(int width, int height, TextureFormat textureFormat, bool mipChain) => Resize(width, height);

        public void Resize(int width, int height) => (this.width, this.height) = (width, height);

        /// <summary>
        /// Copies nothing here, unlike Unity, so EncodeToPNG carries only the texture's width and
        /// height.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY) { }

        public void Apply() { }

        public byte[] EncodeToPNG() => PngBuilder.Create(width, height, true).Save();
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(RenderTextureDescriptor descriptor)
        {
            width = descriptor.width;
            height = descriptor.height;
        }

        public void Release() { }
    }

    public struct RenderTextureDescriptor
    {
        public int width, height, depthBufferBits, msaaSamples;
        public bool autoGenerateMips, useMipMap, sRGB;
        public RenderTextureFormat colorFormat;

        public RenderTextureDescriptor(int width, int height) : this()
        {
            this.width = width;
            this.height = height;
        }
    }

    public enum RenderTextureFormat { ARGB32 }

    public enum TextureFormat { RGBA32 }

    public struct Rect
    {
        public Rect(float x, float y, float width, float height) { }
    }

    public struct Vector3 { public static Vector3 zero; }

    public struct Quaternion { public static Quaternion identity; }

    public struct Color { public static Color black; }

    public static class GL
    {
        public static void Clear(bool clearDepth, bool clearColor, Color backgroundColor) { }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max) => value < min ? min : value > max ? max : value;
        public static float Pow(float f, float p) => (float)Math.Pow(f, p);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public class AssetBundle : Object
    {
        /// <summary>
        /// Ignores the path and never fails; Unity reads the file and gives null when it cannot
        /// load it.
        /// </summary>
        public static AssetBundle LoadFromFile(string path) => new AssetBundle();
    }

    public class WaitUntil
    {
        public readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
    }

    public class RequireComponent : Attribute
    {
        public RequireComponent(Type requiredComponent) { }
    }
}

namespace UnityEngine.Events
{
    public class UnityEvent<T0>
    {
        private Action<T0> listeners;
        public void AddListener(Action<T0> call) => listeners += call;
        public void Invoke(T0 arg0) => listeners?.Invoke(arg0);
    }
}

namespace UnityEngine.UI
{
    public class RawImage : MonoBehaviour
    {
        public Texture texture;
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;
    }

    public static class SceneManager
    {
        private static Scene activeScene;
        public static Action<Scene> sceneLoaded;

        public static Scene GetActiveScene() => activeScene;

        /// <summary>
        /// Loads at once and raises sceneLoaded before returning; Unity finishes a LoadScene only
        /// in the next frame.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            activeScene = new Scene { name = sceneName };
            sceneLoaded?.Invoke(activeScene);
        }
    }
}

namespace UnityEngine.Networking
{
    public class NetworkManager : MonoBehaviour
    {
        public static string networkSceneName;
        public static NetworkManager singleton;

        public void ServerChangeScene(string newSceneName)
        {
            networkSceneName = newSceneName;
            SceneManagement.SceneManager.LoadScene(newSceneName);
        }
    }
}
