// Stand-in for the Unity engine: components, behaviours and transforms.
using System.Collections;

namespace UnityEngine;

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal Component CopyTo(GameObject target)
    {
        var copy = (Component)MemberwiseClone();
        copy.gameObject = target;
        return copy;
    }
}

public class Behaviour : Component
{
    public bool enabled = true;
}

public class MonoBehaviour : Behaviour
{
    internal bool started;

    public void StartCoroutine(string methodName) => Engine.StartCoroutine(this, (IEnumerator)Engine.Call(this, methodName));
}

public class Transform : Component
{
    Transform parentTransform;
    Vector3 localPosition;
    Quaternion localRotation;
    public Vector3 localScale = Vector3.one;

    public Transform parent
    {
        get => parentTransform;
        set
        {
            Vector3 worldPosition = position;
            Quaternion worldRotation = rotation;
            parentTransform = value;
            position = worldPosition;
            rotation = worldRotation;
        }
    }

    float parentAngle => parentTransform == null ? 0f : parentTransform.rotation.eulerAngles.z;

    public Vector3 position
    {
        // World position turns the local offset by the parent's z angle only; unlike Unity, the
        // parent's localScale is never applied.
        get => parentTransform == null ? localPosition : parentTransform.position + Turn(localPosition, parentAngle);
        set => localPosition = parentTransform == null ? value : Turn(value - parentTransform.position, -parentAngle);
    }

    public Quaternion rotation
    {
        get => Quaternion.Euler(0f, 0f, parentAngle + localRotation.eulerAngles.z);
        set => localRotation = Quaternion.Euler(0f, 0f, value.eulerAngles.z - parentAngle);
    }

    public Vector3 localEulerAngles => localRotation.eulerAngles;

    public Vector3 right
    {
        get => Turn(Vector3.right, rotation.eulerAngles.z);
        set => rotation = Quaternion.Euler(0f, 0f, Mathf.Atan2(value.y, value.x) * Mathf.Rad2Deg);
    }

    static Vector3 Turn(Vector3 v, float degrees)
    {
        float cos = MathF.Cos(degrees / Mathf.Rad2Deg), sin = MathF.Sin(degrees / Mathf.Rad2Deg);
        return new Vector3(v.x * cos - v.y * sin, v.x * sin + v.y * cos, v.z);
    }
}
