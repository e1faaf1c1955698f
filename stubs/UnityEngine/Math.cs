// Stand-in for the Unity engine (not the engine itself): the value types and maths that the game calls.
using N = System.Numerics;

namespace UnityEngine {

  public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
  }

  public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 one => new Vector3(1, 1, 1);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 right => new Vector3(1, 0, 0);
    public float sqrMagnitude => x * x + y * y + z * z;
    public float magnitude => Mathf.Sqrt(sqrMagnitude);
    public Vector3 normalized => magnitude > 1e-5f ? this / magnitude : zero;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator /(Vector3 a, float d) => new Vector3(a.x / d, a.y / d, a.z / d);
    // Approximate, as the engine's is.
    public static bool operator ==(Vector3 a, Vector3 b) => (a - b).sqrMagnitude < 1e-10f;
    public static bool operator !=(Vector3 a, Vector3 b) => !(a == b);
    public override bool Equals(object o) => o is Vector3 v && this == v;
    /// <summary>
    /// Every vector hashes to 0 here, unlike Unity, which hashes the components; hashed collections
    /// still work but put all vectors in one bucket.
    /// </summary>
    public override int GetHashCode() => 0;
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
    public static Vector3 Scale(Vector3 a, Vector3 b) => new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
    internal N.Vector3 N => new N.Vector3(x, y, z);
    internal static Vector3 From(N.Vector3 v) => new Vector3(v.X, v.Y, v.Z);
  }

  public struct Quaternion {
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    public static Quaternion identity => new Quaternion(0, 0, 0, 1);
    N.Quaternion Q => new N.Quaternion(x, y, z, w);
    static Quaternion From(N.Quaternion q) => new Quaternion(q.X, q.Y, q.Z, q.W);
    const float Deg = Mathf.PI / 180;
    // Applies z, then x, then y.
    public static Quaternion Euler(float x, float y, float z) => From(N.Quaternion.CreateFromYawPitchRoll(y * Deg, x * Deg, z * Deg));
    public static Quaternion Euler(Vector3 e) => Euler(e.x, e.y, e.z);
    public Vector3 eulerAngles => new Vector3(Angle(System.Math.Asin(Mathf.Clamp(2 * (w * x - y * z), -1, 1))),
      Angle(System.Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y))), Angle(System.Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z))));
    static float Angle(double radians) => (float)((radians / Deg % 360 + 360) % 360);
    // A zero quaternion, such as new Quaternion(), counts as the identity.
    internal Quaternion unit => x * x + y * y + z * z + w * w < 1e-12f ? identity : From(N.Quaternion.Normalize(Q));
    public static Quaternion LookRotation(Vector3 forward) => LookRotation(forward, Vector3.up);
    public static Quaternion LookRotation(Vector3 forward, Vector3 up) {
      // A zero forward gives the identity silently; Unity also returns the identity but logs that
      // the viewing vector is zero.
      if (forward.sqrMagnitude < 1e-10f) return identity;
      N.Vector3 f = N.Vector3.Normalize(forward.N), r = N.Vector3.Normalize(N.Vector3.Cross(up.N, f)), u = N.Vector3.Cross(f, r);
      return From(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(r.X, r.Y, r.Z, 0, u.X, u.Y, u.Z, 0, f.X, f.Y, f.Z, 0, 0, 0, 0, 1)));
    }
    public static Quaternion operator *(Quaternion a, Quaternion b) => From(a.Q * b.Q);
    public static Vector3 operator *(Quaternion q, Vector3 v) => Vector3.From(N.Vector3.Transform(v.N, q.Q));
    public static Quaternion Inverse(Quaternion q) => From(N.Quaternion.Inverse(q.Q));
    public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => From(N.Quaternion.Lerp(a.Q, b.Q, Mathf.Clamp01(t)));
    public static Quaternion Slerp(Quaternion a, Quaternion b, float t) => From(N.Quaternion.Slerp(a.Q, b.Q, Mathf.Clamp01(t)));
  }

  public static class Mathf {
    public const float PI = (float)System.Math.PI;
    public const float Infinity = float.PositiveInfinity;
    public static float Abs(float f) => System.Math.Abs(f);
    public static float Sqrt(float f) => (float)System.Math.Sqrt(f);
    /// <summary>
    /// System.Math.Clamp throws ArgumentException when min is greater than max, where Unity's
    /// Mathf.Clamp returns a value without throwing.
    /// </summary>
    public static float Clamp(float value, float min, float max) => System.Math.Clamp(value, min, max);
    public static float Clamp01(float value) => Clamp(value, 0, 1);
  }

  public static class Random {
    static System.Random random = new System.Random();
    public static void InitState(int seed) { random = new System.Random(seed); }
    // 0 to 1, both included.
    public static float value => random.Next(0x1000001) / (float)0x1000000;
    public static float Range(float min, float max) => min + (max - min) * value;
    public static int Range(int min, int max) => max > min ? random.Next(min, max) : min;
  }

  public struct Color {
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public static Color red => new Color(1, 0, 0);
    public static Color yellow => new Color(1, 0.92f, 0.016f);
    public static Color white => new Color(1, 1, 1);
  }

  public struct Ray {
    public Vector3 origin, direction;
    public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    public Vector3 GetPoint(float distance) => origin + direction * distance;
  }

  public struct Plane {
    Vector3 normal, point;
    public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal.normalized; point = inPoint; }
    // False when the ray is parallel to the plane or points away from it.
    public bool Raycast(Ray ray, out float enter) {
      float along = Vector3.Dot(ray.direction, normal);
      enter = Mathf.Abs(along) < 1e-6f ? 0 : Vector3.Dot(point - ray.origin, normal) / along;
      return enter > 0;
    }
  }
}
