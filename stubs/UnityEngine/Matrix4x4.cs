// Stand-in for the game engine's Matrix4x4: a 4x4 transform matrix, m[row, column].
namespace UnityEngine
{
    public struct Matrix4x4
    {
        private float[,] m;

        private float this[int row, int column]
        {
            get { return m == null ? 0f : m[row, column]; }
            set
            {
                if (m == null)
                    m = new float[4, 4];
                m[row, column] = value;
            }
        }

        /// <summary>Translation, then rotation, then scale: T * R * S.</summary>
        public static Matrix4x4 TRS(Vector3 pos, Quaternion q, Vector3 s)
        {
            Vector3 x = q * new Vector3(s.x, 0f, 0f);
            Vector3 y = q * new Vector3(0f, s.y, 0f);
            Vector3 z = q * new Vector3(0f, 0f, s.z);
            var result = new Matrix4x4();
            result.setColumn(0, x.x, x.y, x.z, 0f);
            result.setColumn(1, y.x, y.y, y.z, 0f);
            result.setColumn(2, z.x, z.y, z.z, 0f);
            result.setColumn(3, pos.x, pos.y, pos.z, 1f);
            return result;
        }

        public Vector4 GetColumn(int index)
        {
            return new Vector4(this[0, index], this[1, index], this[2, index], this[3, index]);
        }

        public static Matrix4x4 operator *(Matrix4x4 a, Matrix4x4 b)
        {
            var result = new Matrix4x4();
            for (int row = 0; row < 4; row++)
                for (int column = 0; column < 4; column++)
                {
                    float sum = 0f;
                    for (int k = 0; k < 4; k++)
                        sum += a[row, k] * b[k, column];
                    result[row, column] = sum;
                }
            return result;
        }

        private void setColumn(int index, float x, float y, float z, float w)
        {
            this[0, index] = x;
            this[1, index] = y;
            this[2, index] = z;
            this[3, index] = w;
        }

        /// <summary>A point transformed by this matrix, with the perspective divide.</summary>
        public Vector3 MultiplyPoint(Vector3 point)
        {
            float[] r = new float[4];
            for (int row = 0; row < 4; row++)
                r[row] = this[row, 0] * point.x + this[row, 1] * point.y + this[row, 2] * point.z + this[row, 3];
            return r[3] == 0f ? new Vector3(r[0], r[1], r[2]) : new Vector3(r[0] / r[3], r[1] / r[3], r[2] / r[3]);
        }
    }
}
