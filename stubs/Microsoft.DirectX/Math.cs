/*
 * Stand-in for Managed DirectX's math types (Microsoft.DirectX): a 3D vector and a 4x4 row-major
 * matrix with the operations the 3D controls call, computed for real. Managed DirectX is a Windows
 * renderer that no registry serves and these machines can't run.
 */
using System;

namespace Microsoft.DirectX
{
    public struct Vector3
    {
        public float X;
        public float Y;
        public float Z;

        public Vector3(float x, float y, float z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public static Vector3 Cross(Vector3 a, Vector3 b)
        {
            return new Vector3(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
        }

        public void Normalize()
        {
            float length = (float)Math.Sqrt(X * X + Y * Y + Z * Z);
            if (length == 0) return;
            X /= length;
            Y /= length;
            Z /= length;
        }

        public static Vector3 operator -(Vector3 a, Vector3 b)
        {
            return new Vector3(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static float Dot(Vector3 a, Vector3 b)
        {
            return a.X * b.X + a.Y * b.Y + a.Z * b.Z;
        }
    }

    /// <summary>
    /// A 4x4 matrix for row vectors, as Direct3D uses them: v' = v * M
    /// </summary>
    public struct Matrix
    {
        /// <summary>
        /// Created on first use. Copies of a Matrix share this array once it exists, so setting an
        /// element through one copy shows in every copy. Managed DirectX's Matrix instead holds its
        /// sixteen values as fields of its own.
        /// </summary>
        private float[] _m;

        private float[] M
        {
            get { return _m ?? (_m = new float[16]); }
        }

        public float this[int row, int column]
        {
            get { return M[row * 4 + column]; }
            set { M[row * 4 + column] = value; }
        }

        public static Matrix Identity
        {
            get { return Scaling(1, 1, 1); }
        }

        public void Multiply(Matrix other)
        {
            this = Multiply(this, other);
        }

        public static Matrix Multiply(Matrix a, Matrix b)
        {
            Matrix result = new Matrix();
            for (int i = 0; i < 4; i++)
                for (int j = 0; j < 4; j++)
                {
                    float sum = 0;
                    for (int k = 0; k < 4; k++) sum += a[i, k] * b[k, j];
                    result[i, j] = sum;
                }
            return result;
        }

        public static Matrix Scaling(float x, float y, float z)
        {
            Matrix m = new Matrix();
            m[0, 0] = x; m[1, 1] = y; m[2, 2] = z; m[3, 3] = 1;
            return m;
        }

        public static Matrix Translation(float x, float y, float z)
        {
            Matrix m = Identity;
            m[3, 0] = x; m[3, 1] = y; m[3, 2] = z;
            return m;
        }

        public static Matrix Translation(Vector3 v)
        {
            return Translation(v.X, v.Y, v.Z);
        }

        public static Matrix RotationX(float angle)
        {
            Matrix m = Identity;
            float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle);
            m[1, 1] = c; m[1, 2] = s; m[2, 1] = -s; m[2, 2] = c;
            return m;
        }

        public static Matrix RotationY(float angle)
        {
            Matrix m = Identity;
            float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle);
            m[0, 0] = c; m[0, 2] = -s; m[2, 0] = s; m[2, 2] = c;
            return m;
        }

        public static Matrix RotationZ(float angle)
        {
            Matrix m = Identity;
            float c = (float)Math.Cos(angle), s = (float)Math.Sin(angle);
            m[0, 0] = c; m[0, 1] = s; m[1, 0] = -s; m[1, 1] = c;
            return m;
        }

        public static Matrix LookAtLH(Vector3 eye, Vector3 at, Vector3 up)
        {
            Vector3 z = at - eye;
            z.Normalize();
            Vector3 x = Vector3.Cross(up, z);
            x.Normalize();
            Vector3 y = Vector3.Cross(z, x);
            Matrix m = Identity;
            m[0, 0] = x.X; m[0, 1] = y.X; m[0, 2] = z.X;
            m[1, 0] = x.Y; m[1, 1] = y.Y; m[1, 2] = z.Y;
            m[2, 0] = x.Z; m[2, 1] = y.Z; m[2, 2] = z.Z;
            m[3, 0] = -Vector3.Dot(x, eye); m[3, 1] = -Vector3.Dot(y, eye); m[3, 2] = -Vector3.Dot(z, eye);
            return m;
        }

        public static Matrix PerspectiveFovLH(float fieldOfViewY, float aspectRatio, float znear, float zfar)
        {
            float yScale = 1 / (float)Math.Tan(fieldOfViewY / 2);
            Matrix m = new Matrix();
            m[0, 0] = yScale / aspectRatio;
            m[1, 1] = yScale;
            m[2, 2] = zfar / (zfar - znear);
            m[2, 3] = 1;
            m[3, 2] = -znear * zfar / (zfar - znear);
            return m;
        }
    }
}
