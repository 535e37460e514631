// A plain stand-in for the Unity engine, with no physics.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public string name;
        public int layer;
        public bool activeSelf = true;
        readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            SceneManagement.SceneManager.objects.Add(this);
        }

        public static GameObject Find(string name) => SceneManagement.SceneManager.objects.Find(o => o.name == name);
        public void SetActive(bool value) => activeSelf = value;

        public T GetComponent<T>() => (T)(object)components.Find(c => c is T);

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        /// <summary>
        /// Calls only non-public instance methods and silently skips components that lack one;
        /// Unity also reaches public methods and logs an error when nothing receives the message.
        /// </summary>
        public void SendMessage(string methodName, params object[] args)
        {
            foreach (var component in components)
                component.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(component, args);
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public bool enabled = true;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component { }

    public class CircleCollider2D : Component { }

    public class SpriteRenderer : Component { public Color color; }

    public class Rigidbody2D : Component
    {
        public RigidbodyConstraints2D constraints;
        public Vector2 totalForce;
        public void AddRelativeForce(Vector2 force, ForceMode2D mode) => totalForce = new(totalForce.x + force.x, totalForce.y + force.y);
    }

    public enum RigidbodyConstraints2D { None, FreezeAll }

    public enum ForceMode2D { Force, Impulse }

    public class Collision2D { public GameObject gameObject; }

    public record struct Color(float r, float g, float b);

    public record struct Vector2(float x, float y)
    {
        public Vector2 normalized => this * (1 / System.MathF.Sqrt(x * x + y * y));
        public override string ToString() => $"({x}, {y})";

        public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
    }

    public static class Random
    {
        public static float Range(float min, float max) => min + System.Random.Shared.NextSingle() * (max - min);
    }
}

namespace UnityEngine.SceneManagement
{
    public record struct Scene(string name);

    public static class SceneManager
    {
        public static readonly List<GameObject> objects = new();
        static Scene active;
        public static Scene GetActiveScene() => active;

        public static void LoadScene(string name)
        {
            // Clears the objects at once, whereas Unity finishes LoadScene in the next frame.
            objects.Clear();
            active = new Scene(name);
        }
    }
}
