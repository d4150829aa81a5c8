// A stand-in for the Unity engine: the value types that the scripts use.
namespace UnityEngine {
    /// <summary>
    /// Components are compared exactly in this stub, unlike Unity, whose == also counts two vectors
    /// as equal when they lie within a tiny distance of each other.
    /// </summary>
    public struct Vector2 {
        public float x;
        public float y;

        public static readonly Vector2 up = new Vector2(0, 1);
        public static readonly Vector2 down = new Vector2(0, -1);
        public static readonly Vector2 left = new Vector2(-1, 0);
        public static readonly Vector2 right = new Vector2(1, 0);

        public Vector2(float x, float y) {
            this.x = x;
            this.y = y;
        }
        public static Vector2 operator +(Vector2 a, Vector2 b) {
            return new Vector2(a.x + b.x, a.y + b.y);
        }
        public static Vector2 operator -(Vector2 a, Vector2 b) {
            return new Vector2(a.x - b.x, a.y - b.y);
        }
        public static bool operator ==(Vector2 a, Vector2 b) {
            return a.x == b.x && a.y == b.y;
        }
        public static bool operator !=(Vector2 a, Vector2 b) {
            return !(a == b);
        }
        public override bool Equals(object other) {
            return other is Vector2 v && this == v;
        }
        public override int GetHashCode() {
            return x.GetHashCode() * 31 + y.GetHashCode();
        }
    }

    public struct Vector3 {
        public float x;
        public float y;
        public float z;

        public static readonly Vector3 zero = new Vector3(0, 0, 0);

        public Vector3(float x, float y, float z) {
            this.x = x;
            this.y = y;
            this.z = z;
        }
        public static Vector3 operator +(Vector3 a, Vector3 b) {
            return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
        }
    }

    public struct Quaternion {
        public static readonly Quaternion identity = new Quaternion();
    }

    /// <summary>
    /// Nothing is drawn, so a matrix holds no values.
    /// </summary>
    public struct Matrix4x4 {
        /// <summary>
        /// This stub ignores every argument and returns a default matrix, unlike Unity, which
        /// builds a translation, rotation and scale matrix.
        /// </summary>
        public static Matrix4x4 TRS(Vector3 position, Quaternion rotation, Vector3 scale) {
            return new Matrix4x4();
        }
    }

    public struct Rect {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height) {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }
    }
}
