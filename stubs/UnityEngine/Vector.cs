// Stand-in for the Unity engine: vectors.
namespace UnityEngine;

/// <summary>
/// Unlike Unity's vectors, these define no == operator, so there is no approximate equality; Equals
/// compares fields exactly.
/// </summary>
public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);

    public float magnitude => MathF.Sqrt(x * x + y * y);
    public Vector2 normalized => magnitude > 1e-5f ? this / magnitude : default;

    public void Normalize() => this = normalized;

    public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
    {
        Vector2 toTarget = target - current;
        return toTarget.magnitude <= maxDistanceDelta ? target : current + toTarget.normalized * maxDistanceDelta;
    }

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z = 0f) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 up => new Vector3(0f, 1f);
    public static Vector3 down => new Vector3(0f, -1f);
    public static Vector3 left => new Vector3(-1f, 0f);
    public static Vector3 right => new Vector3(1f, 0f);
    public static Vector3 forward => new Vector3(0f, 0f, 1f);
    public static Vector3 one => new Vector3(1f, 1f, 1f);

    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

    public void Normalize() => this = magnitude > 1e-5f ? this * (1f / magnitude) : default;

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}
