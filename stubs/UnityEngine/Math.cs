// Stand-in for the Unity engine (not Unity's code): vectors, quaternions, Rect and Mathf, with real
// maths.
using System;
using System.Globalization;

namespace UnityEngine
{
    /// <summary>
    /// Value types and float helpers with real maths: Quaternion.Euler composes three axis
    /// rotations, eulerAngles reads them back in degrees in [0, 360), and SmoothDamp eases a value
    /// toward a target through a velocity kept by the caller.
    /// </summary>
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero
        {
            get { return new Vector2(0, 0); }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y); }
        }

        public Vector2 normalized
        {
            get { return magnitude > 1e-5f ? new Vector2(x / magnitude, y / magnitude) : zero; }
        }

        public static bool operator ==(Vector2 a, Vector2 b)
        {
            return (a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) < 1e-10f;
        }

        public static bool operator !=(Vector2 a, Vector2 b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Equals uses the approximate == here, so vectors closer than 1e-5 count as equal, while
        /// Unity's Equals compares the components exactly.
        /// </summary>
        public override bool Equals(object other)
        {
            return other is Vector2 v && this == v;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ y.GetHashCode() << 2;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2})", x, y);
        }
    }

    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public static Vector3 zero
        {
            get { return new Vector3(0, 0, 0); }
        }

        public static Vector3 up
        {
            get { return new Vector3(0, 1, 0); }
        }

        public static Vector3 forward
        {
            get { return new Vector3(0, 0, 1); }
        }

        public float magnitude
        {
            get { return (float)Math.Sqrt(x * x + y * y + z * z); }
        }

        public static Vector3 operator +(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
        }

        public static Vector3 operator *(Vector3 a, float d)
        {
            return new Vector3(a.x * d, a.y * d, a.z * d);
        }

        public static Vector3 operator *(float d, Vector3 a)
        {
            return a * d;
        }

        public static bool operator ==(Vector3 a, Vector3 b)
        {
            return (a - b).magnitude < 1e-5f;
        }

        public static bool operator !=(Vector3 a, Vector3 b)
        {
            return !(a == b);
        }

        /// <summary>
        /// Approximate like Vector2.Equals above, unlike Unity's exact comparison of components.
        /// </summary>
        public override bool Equals(object other)
        {
            return other is Vector3 v && this == v;
        }

        public override int GetHashCode()
        {
            return x.GetHashCode() ^ y.GetHashCode() << 2 ^ z.GetHashCode() >> 2;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F2}, {1:F2}, {2:F2})", x, y, z);
        }
    }

    /// <summary>
    /// Euler angles as in Unity: z first, then x, then y.
    /// </summary>
    public struct Quaternion
    {
        public float x;
        public float y;
        public float z;
        public float w;

        public Quaternion(float x, float y, float z, float w)
        {
            this.x = x;
            this.y = y;
            this.z = z;
            this.w = w;
        }

        public static Quaternion identity
        {
            get { return new Quaternion(0, 0, 0, 1); }
        }

        public static Quaternion Euler(float x, float y, float z)
        {
            return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
        }

        public static Quaternion Euler(Vector3 euler)
        {
            return Euler(euler.x, euler.y, euler.z);
        }

        static Quaternion Axis(float ax, float ay, float az, float degrees)
        {
            double half = degrees * Mathf.Deg2Rad / 2;
            float s = (float)Math.Sin(half);
            return new Quaternion(ax * s, ay * s, az * s, (float)Math.Cos(half));
        }

        public static Quaternion Inverse(Quaternion q)
        {
            return new Quaternion(-q.x, -q.y, -q.z, q.w);
        }

        public Vector3 eulerAngles
        {
            get
            {
                double m12 = 2 * (y * z - w * x);
                double pitch = Math.Asin(Math.Max(-1, Math.Min(1, -m12)));
                double yaw;
                double roll;
                if (Math.Abs(m12) < 0.99999)
                {
                    yaw = Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
                    roll = Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
                }
                else
                {
                    yaw = Math.Atan2(-2 * (x * z - w * y), 1 - 2 * (y * y + z * z));
                    roll = 0;
                }
                return new Vector3(Degrees(pitch), Degrees(yaw), Degrees(roll));
            }
        }

        static float Degrees(double radians)
        {
            float degrees = Mathf.Repeat((float)(radians * Mathf.Rad2Deg), 360);
            return degrees >= 359.9999f ? 0 : degrees;
        }

        public static Quaternion operator *(Quaternion a, Quaternion b)
        {
            return new Quaternion(
                a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
                a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
                a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
                a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
        }

        public static Vector3 operator *(Quaternion q, Vector3 v)
        {
            Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0) * Inverse(q);
            return new Vector3(r.x, r.y, r.z);
        }

        public override string ToString()
        {
            return eulerAngles.ToString();
        }
    }

    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x, y, width, height);
        }
    }

    public static class Mathf
    {
        public const float Rad2Deg = (float)(180 / Math.PI);
        public const float Deg2Rad = (float)(Math.PI / 180);
        public const float Infinity = float.PositiveInfinity;

        public static float Atan2(float y, float x)
        {
            return (float)Math.Atan2(y, x);
        }

        public static float Sqrt(float f)
        {
            return (float)Math.Sqrt(f);
        }

        public static float Pow(float f, float p)
        {
            return (float)Math.Pow(f, p);
        }

        public static float Repeat(float t, float length)
        {
            // Unity clamps this result to [0, length]; this stub does not.
            return t - (float)Math.Floor(t / length) * length;
        }

        public static float DeltaAngle(float current, float target)
        {
            float delta = Repeat(target - current, 360);
            return delta > 180 ? delta - 360 : delta;
        }

        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
        {
            return SmoothDamp(current, target, ref currentVelocity, smoothTime, Infinity, Time.deltaTime);
        }

        /// <summary>
        /// A critically damped spring toward target that never overshoots it.
        /// </summary>
        public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime, float maxSpeed, float deltaTime)
        {
            smoothTime = Math.Max(0.0001f, smoothTime);
            float omega = 2 / smoothTime;
            float t = omega * deltaTime;
            float decay = 1 / (1 + t + 0.48f * t * t + 0.235f * t * t * t);
            float maxChange = maxSpeed * smoothTime;
            float change = Math.Max(-maxChange, Math.Min(maxChange, current - target));
            float goal = target;
            target = current - change;
            float step = (currentVelocity + omega * change) * deltaTime;
            currentVelocity = (currentVelocity - omega * step) * decay;
            float result = target + (change + step) * decay;
            if (goal - current > 0 == result > goal)
            {
                result = goal;
                // With deltaTime zero, Unity divides by zero here; this stub sets the velocity to
                // 0 instead.
                currentVelocity = deltaTime > 0 ? (result - goal) / deltaTime : 0;
            }
            return result;
        }

        /// <summary>
        /// SmoothDamp along the shorter way round the circle.
        /// </summary>
        public static float SmoothDampAngle(float current, float target, ref float currentVelocity, float smoothTime)
        {
            target = current + DeltaAngle(current, target);
            return SmoothDamp(current, target, ref currentVelocity, smoothTime);
        }
    }
}
