// Stand-in for the Unity engine: rotation about z, colour, maths, time, logging.
namespace UnityEngine;

public struct Quaternion
{
    float angle;

    public static Quaternion identity => default;
    public Vector3 eulerAngles => new Vector3(0f, 0f, angle);

    /// <summary>
    /// Only the z angle is kept, folded into 0 to 360; unlike Unity, x and y are ignored.
    /// </summary>
    public static Quaternion Euler(float x, float y, float z) => new Quaternion { angle = (z % 360f + 360f) % 360f };
    public static Quaternion AngleAxis(float angle, Vector3 axis) => Euler(0f, 0f, angle * axis.z);

    public static Quaternion Lerp(Quaternion a, Quaternion b, float t)
    {
        float turn = ((b.angle - a.angle) % 360f + 540f) % 360f - 180f;
        return Euler(0f, 0f, a.angle + turn * Math.Clamp(t, 0f, 1f));
    }
}

public struct Color
{
    public float r, g, b, a;

    public Color(float r, float g, float b, float a = 1f) => (this.r, this.g, this.b, this.a) = (r, g, b, a);
}

public static class Mathf
{
    public const float Rad2Deg = 180f / MathF.PI;

    public static float Atan2(float y, float x) => MathF.Atan2(y, x);

    public static int RoundToInt(float f) => (int)MathF.Round(f);
}

public static class Time
{
    public static float deltaTime { get; internal set; }
}

public static class Debug
{
    public static void Log(object message) => Console.Error.WriteLine(message);
}

public class HeaderAttribute : Attribute
{
    public HeaderAttribute(string header)
    {
    }
}

public class WaitForSeconds
{
    public readonly float seconds;

    public WaitForSeconds(float seconds) => this.seconds = seconds;
}
