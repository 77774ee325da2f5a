// A plain stand-in for Unity's time, input, screen, camera, assets and output components (not
// Unity's code). Input is read from what the host set through the stand-in-only SetAxis, SetKey
// and PressButton; nothing is drawn or played.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        internal static double Now => Host.frameCount * 0.02;

        public static float deltaTime => 0.02f;
        public static float fixedDeltaTime => 0.02f;
        public static float time => (float)Now;
    }

    public enum KeyCode
    {
        Escape,
        I,
        J,
        K,
        L,
        O,
        U,
        UpArrow,
        DownArrow
    }

    public static class Input
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        static HashSet<string> pressed = new HashSet<string>();
        static HashSet<string> down = new HashSet<string>();

        public static float GetAxis(string axisName)
        {
            return axes.TryGetValue(axisName, out float value) ? value : 0;
        }

        public static bool GetKey(KeyCode key)
        {
            return keys.Contains(key);
        }

        public static bool GetButtonDown(string buttonName)
        {
            return down.Contains(buttonName);
        }

        // Stand-in only: what the host's player does.
        public static void SetAxis(string axisName, float value)
        {
            axes[axisName] = value;
        }

        public static void SetKey(KeyCode key, bool held)
        {
            if (held) keys.Add(key);
            else keys.Remove(key);
        }

        // Down for the next frame only.
        public static void PressButton(string buttonName)
        {
            pressed.Add(buttonName);
        }

        internal static void NextFrame()
        {
            down = pressed;
            pressed = new HashSet<string>();
        }

        internal static void Reset()
        {
            axes.Clear();
            keys.Clear();
            pressed.Clear();
            down.Clear();
        }
    }

    public static class Screen
    {
        public static int width => 1920;
        public static int height => 1080;
    }

    public enum CursorLockMode
    {
        None,
        Locked
    }

    public static class Cursor
    {
        public static CursorLockMode lockState;
    }

    public static class GUI
    {
        // Stand-in only: each texture asked for, with its place, in order; nothing is drawn.
        public static readonly List<(Rect, Texture)> Drawn = new List<(Rect, Texture)>();

        public static void DrawTexture(Rect position, Texture image)
        {
            Drawn.Add((position, image));
        }
    }

    public class Camera : Behaviour
    {
        // The first active camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject obj in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    Camera camera = obj.GetComponent<Camera>();
                    if (camera && camera.enabled) return camera;
                }
                return null;
            }
        }

        // A 60 degree view: the screen's centre looks along the camera's forward.
        public Ray ScreenPointToRay(Vector3 pos)
        {
            float spread = (float)Math.Tan(Math.PI / 6) * 2 / Screen.height;
            var direction = new Vector3((pos.x - Screen.width / 2f) * spread, (pos.y - Screen.height / 2f) * spread, 1);
            return new Ray(transform.position, transform.rotation * direction);
        }
    }

    public static class Application
    {
        public static event Action quitting;

        public static void Quit()
        {
            quitting?.Invoke();
        }
    }

    public static class Resources
    {
        // Reads Resources/<path>.txt beside the running program.
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) } : null;
        }
    }

    public class TextAsset : Object
    {
        public string text { get; }

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public class Texture : Object
    {
    }

    public class Sprite : Object
    {
    }

    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        static readonly Dictionary<string, int> properties = new Dictionary<string, int>();

        public static Shader Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (!shaders.TryGetValue(name, out Shader shader)) shaders[name] = shader = new Shader { name = name };
            return shader;
        }

        public static int PropertyToID(string name)
        {
            if (!properties.TryGetValue(name, out int id)) properties[name] = id = properties.Count + 1;
            return id;
        }
    }

    public class Material : Object
    {
        readonly Dictionary<int, float> floats = new Dictionary<int, float>();

        public Shader shader;
        public Color color = Color.white;

        public Material(Shader shader)
        {
            this.shader = shader;
            name = shader.name;
        }

        public Material(Material source)
        {
            shader = source.shader;
            color = source.color;
            name = source.name;
            floats = new Dictionary<int, float>(source.floats);
        }

        public void SetFloat(int nameID, float value)
        {
            floats[nameID] = value;
        }

        public float GetFloat(int nameID)
        {
            return floats.TryGetValue(nameID, out float value) ? value : 0;
        }
    }

    public class Renderer : Component
    {
        Material[] list = { new Material(Shader.Find("Standard")) };

        public Material material => list[0];

        // A copy of the array; setting it replaces the renderer's own.
        public Material[] materials
        {
            get => (Material[])list.Clone();
            set => list = (Material[])value.Clone();
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Light : Behaviour
    {
        public float intensity = 1;
        public float range = 10;
    }

    public class Animator : Behaviour
    {
        // Stand-in only: the last trigger set.
        public string LastTrigger { get; private set; }

        public void SetTrigger(string name)
        {
            LastTrigger = name;
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
        }
    }

    public class ParticleSystem : Component
    {
        MinMaxGradient startColor = new MinMaxGradient(Color.white);
        Particle[] particles = new Particle[0];

        public MainModule main => new MainModule(this);

        public void SetParticles(Particle[] particles, int size)
        {
            this.particles = particles[..size];
        }

        // Writes through to its particle system, as Unity's module does.
        public struct MainModule
        {
            readonly ParticleSystem system;

            internal MainModule(ParticleSystem system)
            {
                this.system = system;
            }

            public MinMaxGradient startColor
            {
                get => system.startColor;
                set => system.startColor = value;
            }
        }

        public struct MinMaxGradient
        {
            public Color color;

            public MinMaxGradient(Color color)
            {
                this.color = color;
            }

            public static implicit operator MinMaxGradient(Color color)
            {
                return new MinMaxGradient(color);
            }
        }

        public struct Particle
        {
            public Vector3 position;
            public float startSize;
            public Color startColor;
        }
    }
}
