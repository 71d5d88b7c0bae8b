// Stand-in for the Unity engine: objects in the scene.
namespace UnityEngine;

public class Object
{
    public string name;

    public static void Destroy(GameObject obj) => obj.destroyed = true;

    public static void DontDestroyOnLoad(GameObject target) => target.kept = true;

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        // Unlike Unity, the clone starts active even from an inactive original, children are not
        // copied, and components are member-wise copies.
        var copy = new GameObject(original.name + "(Clone)") { tag = original.tag, layer = original.layer };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        copy.components.AddRange(original.components.Select(component => component.CopyTo(copy)));
        return copy;
    }
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal bool destroyed, kept;
    public readonly Transform transform;
    public string tag = "Untagged";
    public int layer;

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        Engine.objects.Add(this);
    }

    public bool activeSelf { get; private set; } = true;

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();

    public T[] GetComponents<T>() => components.OfType<T>().ToArray();

    public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);

    public static GameObject FindWithTag(string tag) => FindGameObjectWithTag(tag);
}
