// A stand-in for the Unity engine, not Unity itself: only the types and members that the scripts,
// the start and the tests call, each done plainly. Engine at the bottom plays the engine's part.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;

    public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

    public static T[] FindObjectsOfType<T>() => Engine.Components<T>(g => true);

    /// <summary>
    /// Takes effect at once here, where Unity waits until after the current Update loop; a
    /// component passed in is only marked destroyed and stays on its object, where Unity removes
    /// it.
    /// </summary>
    public static void Destroy(Object obj)
    {
        obj.destroyed = true;
        Engine.scene.Remove(obj as GameObject);
    }
}

public class GameObject : Object
{
    internal List<Component> components = new List<Component>();
    public string tag = "Untagged";
    public int layer;
    public Transform transform;
    public bool activeSelf { get; private set; } = true;

    public GameObject()
    {
        Engine.scene.Add(this);
        transform = AddComponent<Transform>();
    }

    internal bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    /// <summary>
    /// Only sets the flag here; Unity also runs OnEnable or OnDisable on the object's scripts.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T();
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// A message that no script receives is ignored here; Unity by default logs an error for it.
    /// </summary>
    public void SendMessage(string methodName, object value = null)
    {
        foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
        {
            Engine.Call(behaviour, methodName, value);
        }
    }

    /// <summary>
    /// An undefined tag gives an empty array here, where Unity throws.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(g => g.activeInHierarchy && g.tag == tag).ToArray();
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T[] GetComponentsInChildren<T>() => Engine.Components<T>(g => Below(g.transform));

    bool Below(Transform other) => other != null && (other == transform || Below(other.parent));
}

// Also the base of Collider and Renderer here, for their enabled.
public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;

    public void Invoke(string methodName, float time) => Engine.Run(this, methodName, Delay(methodName, time));

    IEnumerator Delay(string methodName, float time)
    {
        yield return new WaitForSeconds(time);
        Engine.Call(this, methodName);
    }

    public void CancelInvoke(string methodName) => Engine.routines.RemoveAll(r => r.owner == this && r.method == methodName);

    public void StartCoroutine(IEnumerator routine) => Engine.Run(this, null, routine);
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public class Transform : Component
{
    Vector3 _forward = new Vector3(0, 0, 1);
    public Vector3 position;
    public Transform parent;

    public Vector3 forward { get { return _forward; } set { _forward = value.normalized; } }

    public Transform root => parent == null ? this : parent.root;

    public void LookAt(Vector3 worldPosition) => forward = worldPosition - position;

    // Along the object's own level right and its forward; the scripts move it on those alone.
    public void Translate(Vector3 translation)
    {
        position = position + new Vector3(_forward.z, 0, -_forward.x).normalized * translation.x + _forward * translation.z;
    }
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 right => new Vector3(1, 0, 0);
    /// <summary>
    /// A zero vector gives NaN components here, where Unity returns the zero vector.
    /// </summary>
    internal Vector3 normalized => this * (1 / Distance(this, new Vector3()));

    public void Set(float newX, float newY, float newZ) => this = new Vector3(newX, newY, newZ);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static float Distance(Vector3 a, Vector3 b) => System.MathF.Sqrt(Dot(a - b, a - b));
    internal static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

    public static Vector3 MoveTowards(Vector3 current, Vector3 target, float maxDistanceDelta)
    {
        float distance = Distance(current, target);
        return distance <= maxDistanceDelta ? target : current + (target - current) * (maxDistanceDelta / distance);
    }
}

public static class Mathf
{
    public static float Lerp(float a, float b, float t) => a + (b - a) * System.Math.Clamp(t, 0f, 1f);
}

public static class Time
{
    public static float deltaTime { get; internal set; }
}

public struct Color
{
    public float r, g, b, a;
}

public class Material
{
    Dictionary<string, Color> colors = new Dictionary<string, Color>();

    public Color GetColor(string name) => colors.GetValueOrDefault(name);

    public void SetColor(string name, Color value) => colors[name] = value;
}

public class Renderer : Behaviour
{
    public Material material = new Material();
}

public class MeshRenderer : Renderer
{
}

public class Animator : Behaviour
{
    /// <summary>
    /// Does nothing here; Unity sets the named trigger parameter on the controller.
    /// </summary>
    public void SetTrigger(string name)
    {
    }
}

public static class Debug
{
    public static void Log(object message) => System.Console.WriteLine(message);
}

public class SerializeField : System.Attribute
{
}

public class Collision
{
    public GameObject gameObject;
}

public static class Input
{
    public static bool GetMouseButton(int button) => Engine.mouseButtons[button];
}

public class Collider : Behaviour
{
}

public struct RaycastHit
{
    public Collider collider;
}

public static class Physics
{
    public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance)
    {
        // Each collider is taken as a sphere of radius 0.5 around its object's position.
        direction = direction.normalized;
        hitInfo = new RaycastHit();
        foreach (Collider collider in Object.FindObjectsOfType<Collider>())
        {
            Vector3 toCentre = collider.transform.position - origin;
            float along = Vector3.Dot(toCentre, direction);
            float miss = Vector3.Distance(toCentre, direction * along);
            float distance = along - System.MathF.Sqrt(0.25f - miss * miss);
            if (collider.enabled && along >= 0 && miss <= 0.5f && distance <= maxDistance)
            {
                maxDistance = distance;
                hitInfo.collider = collider;
            }
        }
        return hitInfo.collider != null;
    }
}

// The engine's own part: the scene, the clock, the mouse buttons and the frame loop.
public static class Engine
{
    internal static List<GameObject> scene = new List<GameObject>();
    internal static List<(MonoBehaviour owner, string method, IEnumerator steps, float due)> routines = new();
    static float time;
    public static bool[] mouseButtons = new bool[3];

    public static void NewScene()
    {
        scene.Clear();
        routines.Clear();
        time = 0;
        mouseButtons = new bool[3];
    }

    // Start before a behaviour's first Update, then Update, then the Invokes and coroutines due.
    public static void Step(float deltaTime)
    {
        time += deltaTime;
        Time.deltaTime = deltaTime;
        MonoBehaviour[] behaviours = Object.FindObjectsOfType<MonoBehaviour>();
        foreach (MonoBehaviour behaviour in behaviours.Where(b => b.enabled && !b.started))
        {
            behaviour.started = true;
            Call(behaviour, "Start");
        }
        foreach (MonoBehaviour behaviour in behaviours.Where(b => b.enabled && b.gameObject.activeInHierarchy))
        {
            Call(behaviour, "Update");
        }
        foreach (var routine in routines.Where(r => r.due <= time).ToList())
        {
            if (routines.Remove(routine))
            {
                Run(routine.owner, routine.method, routine.steps);
            }
        }
    }

    internal static T[] Components<T>(System.Func<GameObject, bool> where) =>
        scene.Where(g => g.activeInHierarchy && where(g)).SelectMany(g => g.components.OfType<T>()).ToArray();

    internal static void Run(MonoBehaviour owner, string method, IEnumerator steps)
    {
        if (steps.MoveNext())
        {
            WaitForSeconds wait = steps.Current as WaitForSeconds;
            routines.Add((owner, method, steps, time + (wait == null ? 0 : wait.seconds)));
        }
    }

    internal static void Call(MonoBehaviour behaviour, string methodName, object value = null)
    {
        MethodInfo method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        method?.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
    }
}
