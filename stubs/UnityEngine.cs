// Stand-in for the Unity engine: only the members that src/ and example/ call, each doing its
// real work in plain .NET. The host (example/Scene.cs) plays the engine's part.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;

namespace UnityEngine
{
    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y) { this.x = x; this.y = y; }

        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

        public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

        public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
    }

    public static class Mathf
    {
        public const float PI = MathF.PI;
        public const float Rad2Deg = 180f / MathF.PI;

        public static float Min(float a, float b) => MathF.Min(a, b);
        public static float Abs(float f) => MathF.Abs(f);
        public static float Sqrt(float f) => MathF.Sqrt(f);
        public static float Atan2(float y, float x) => MathF.Atan2(y, x);
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        public static float Range(float min, float max) => min + (max - min) * (float)random.NextDouble();
    }

    public static class Time
    {
        // The frame's real length, set by the host.
        public static float unscaledDeltaTime = 1f / 60f;
        public static float timeScale = 1f;

        public static float deltaTime => unscaledDeltaTime * timeScale;
    }

    public static class Input
    {
        // Set by the host: the mouse in screen pixels, and the button pressed this frame (-1 for none).
        public static Vector3 mousePosition;
        public static int buttonPressedThisFrame = -1;

        public static bool GetMouseButtonDown(int button) => button == buttonPressedThisFrame;
    }

    public class GameObject
    {
        readonly List<Component> components = new List<Component>();

        public Transform transform { get; } = new Transform();

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            foreach (var component in components)
                if (component is T found)
                    return found;
            return null;
        }

        // Calls the named method, private or not, on each component that has it.
        public void SendMessage(string methodName)
        {
            foreach (var component in components.ToArray())
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(component, null);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
    }

    // Nothing here has a parent, so local and world positions are the same.
    public class Transform
    {
        public Vector3 position;
        public Vector3 eulerAngles;

        public Vector3 localPosition { get => position; set => position = value; }

        // Moves along the object's own axes; the project turns objects only about z.
        public void Translate(Vector3 translation)
        {
            double angle = eulerAngles.z * Math.PI / 180;
            float cos = (float)Math.Cos(angle), sin = (float)Math.Sin(angle);
            position += new Vector3(translation.x * cos - translation.y * sin, translation.x * sin + translation.y * cos, translation.z);
        }
    }

    // An orthographic camera at the origin showing 5 units above and below the centre of an
    // 800 by 600 pixel screen.
    public class Camera : Component
    {
        public static Camera main;

        public Vector3 ScreenToWorldPoint(Vector3 screen)
        {
            const float unitsPerPixel = 10f / 600f;
            return new Vector3((screen.x - 400f) * unitsPerPixel, (screen.y - 300f) * unitsPerPixel, screen.z);
        }
    }

    public class Shader
    {
        public static Shader Find(string name) => new Shader();
    }

    public class Material
    {
        public Material(Shader shader) { }
    }

    public class LineRenderer : Component
    {
        Vector3[] positions = new Vector3[0];

        public bool loop;
        public Material material;

        public int positionCount
        {
            get => positions.Length;
            set => Array.Resize(ref positions, value);
        }

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];
    }

    // Records its object's position every frame.
    public class TrailRenderer : Component
    {
        readonly List<Vector3> positions = new List<Vector3>();

        public int positionCount => positions.Count;

        void Update() => positions.Add(transform.position);

        public void Clear() => positions.Clear();
    }
}

namespace UnityEngine.UI
{
    public class Slider
    {
        float current;

        public readonly SliderEvent onValueChanged = new SliderEvent();

        // Moving the slider to a new value calls the listeners.
        public float value
        {
            get => current;
            set
            {
                if (value == current)
                    return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }

        public class SliderEvent
        {
            readonly List<Action<float>> listeners = new List<Action<float>>();

            public void AddListener(Action<float> listener) => listeners.Add(listener);
            public void Invoke(float value) => listeners.ForEach(listener => listener(value));
        }
    }
}
