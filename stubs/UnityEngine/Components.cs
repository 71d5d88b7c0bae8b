// Stand-in for the Unity engine: built-in components, kept as values.
namespace UnityEngine;

public class Rigidbody2D : Component
{
    public Vector2 velocity;
}

public class Collider2D : Behaviour
{
    public bool isTrigger;
}

public class BoxCollider2D : Collider2D
{
    public Vector2 size = new Vector2(1f, 1f);
}

public class Collision2D
{
    public GameObject gameObject { get; internal set; }
}

public class Animator : Behaviour
{
    public readonly Dictionary<string, float> parameters = new();

    public void SetFloat(string name, float value) => parameters[name] = value;

    public void SetInteger(string name, int value) => parameters[name] = value;

    public void SetTrigger(string name) => parameters[name] = parameters.GetValueOrDefault(name) + 1;
}

public class Sprite : Object
{
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
    public Color color = new Color(1f, 1f, 1f);
}

public class TrailRenderer : Component
{
    public bool emitting = true;
    public Color startColor = new Color(1f, 1f, 1f);
}

public class AudioClip : Object
{
}

public class AudioSource : Behaviour
{
    public AudioClip clip;
    public readonly List<AudioClip> played = new();

    public void Play() => played.Add(clip);

    public void PlayOneShot(AudioClip clip) => played.Add(clip);
}

public class Camera : Behaviour
{
    public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

    /// <summary>
    /// A fixed linear screen-to-world mapping offset from the camera's position; unlike Unity, it
    /// ignores the camera's rotation and projection settings.
    /// </summary>
    public Vector3 ScreenToWorldPoint(Vector3 position) =>
        transform.position + new Vector3((position.x - 400f) / 60f, (position.y - 300f) / 60f, position.z);
}

public static class Input
{
    public static Vector3 mousePosition;
    public static bool mouseButtonUp;

    public static bool GetMouseButtonUp(int button) => button == 0 && mouseButtonUp;
}
