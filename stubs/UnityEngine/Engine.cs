// Stand-in for the Unity engine: the player loop, run by the host a frame at a time.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    class Routine
    {
        public MonoBehaviour owner;
        public IEnumerator steps;
        public float wait;
    }

    public static Action[] scenes;
    public static readonly List<GameObject> objects = new();
    internal static int activeScene, sceneToLoad = -1;
    static readonly List<Routine> routines = new();
    static HashSet<(Collider2D, Collider2D)> touching = new();

    public static void Load(int buildIndex)
    {
        objects.RemoveAll(o => !o.kept);
        activeScene = buildIndex;
        scenes[buildIndex]();
    }

    public static void Frame(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        List<GameObject> live = objects.Where(o => o.activeSelf).ToList();
        foreach (MonoBehaviour script in Scripts(live).Where(s => !s.started))
        {
            script.started = true;
            Call(script, "Start");
        }
        // Bodies simply drift by their velocity; unlike Unity's Rigidbody2D, there is no gravity
        // and colliders never push bodies apart.
        foreach (Rigidbody2D body in live.SelectMany(o => o.GetComponents<Rigidbody2D>()))
        {
            body.transform.position += (Vector3)(body.velocity * deltaTime);
        }
        Touch(live);
        List<Routine> waiting = routines.ToList();
        Send(live, "Update");
        foreach (Routine routine in waiting)
        {
            routine.wait -= deltaTime;
            if (routine.wait <= 0f && (!objects.Contains(routine.owner.gameObject) || !Step(routine)))
            {
                routines.Remove(routine);
            }
        }
        Send(live, "LateUpdate");
        objects.RemoveAll(o => o.destroyed);
        Input.mouseButtonUp = false;
        if (sceneToLoad >= 0)
        {
            Load(sceneToLoad);
            sceneToLoad = -1;
        }
    }

    internal static object Call(MonoBehaviour script, string method, params object[] arguments) =>
        script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
            ?.Invoke(script, arguments);

    internal static void StartCoroutine(MonoBehaviour owner, IEnumerator steps)
    {
        var routine = new Routine { owner = owner, steps = steps };
        if (Step(routine))
        {
            routines.Add(routine);
        }
    }

    static bool Step(Routine routine)
    {
        if (!routine.steps.MoveNext())
        {
            return false;
        }
        routine.wait = (routine.steps.Current as WaitForSeconds)?.seconds ?? 0f;
        return true;
    }

    static IEnumerable<MonoBehaviour> Scripts(List<GameObject> live) =>
        live.SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList().Where(s => s.enabled && s.gameObject.activeSelf);

    static void Send(List<GameObject> live, string message)
    {
        foreach (MonoBehaviour script in Scripts(live))
        {
            Call(script, message);
        }
    }

    static void Touch(List<GameObject> live)
    {
        List<BoxCollider2D> colliders = live.SelectMany(o => o.GetComponents<BoxCollider2D>()).Where(c => c.enabled).ToList();
        var now = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < colliders.Count; i++)
        {
            for (int j = i + 1; j < colliders.Count; j++)
            {
                BoxCollider2D a = colliders[i], b = colliders[j];
                // Any two box colliders on different objects raise enter events once, when they
                // start to overlap. Unlike Unity, no rigidbody is needed, the layer collision
                // matrix is not consulted, and no stay or exit events are sent.
                if (a.gameObject != b.gameObject && Overlap(a, b) && now.Add((a, b)) && !touching.Contains((a, b)) && a.enabled && b.enabled)
                {
                    Meet(a, b);
                    Meet(b, a);
                }
            }
        }
        touching = now;
    }

    static bool Overlap(BoxCollider2D a, BoxCollider2D b)
    {
        Vector3 gap = a.transform.position - b.transform.position;
        return MathF.Abs(gap.x) * 2f < a.size.x + b.size.x && MathF.Abs(gap.y) * 2f < a.size.y + b.size.y;
    }

    static void Meet(BoxCollider2D collider, BoxCollider2D other)
    {
        bool trigger = collider.isTrigger || other.isTrigger;
        object argument = trigger ? other : new Collision2D { gameObject = other.gameObject };
        foreach (MonoBehaviour script in collider.gameObject.GetComponents<MonoBehaviour>())
        {
            Call(script, trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", argument);
        }
    }
}
