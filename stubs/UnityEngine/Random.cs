// Stand-in for the game engine's Random: one shared generator.
namespace UnityEngine
{
    public static class Random
    {
        private static readonly System.Random generator = new System.Random();

        /// <summary>An int from min up to but not including max; min when max is not above it.</summary>
        public static int Range(int min, int max)
        {
            return max <= min ? min : generator.Next(min, max);
        }

        /// <summary>A float from 0 to 1, both included.</summary>
        public static float value { get { return (float)generator.NextDouble(); } }

        /// <summary>A float from min to max, both included.</summary>
        public static float Range(float min, float max)
        {
            return min + (max - min) * value;
        }
    
        /// <summary>A point inside the circle of radius 1, evenly spread.</summary>
        public static Vector2 insideUnitCircle
        {
            get
            {
                float angle = Range(0f, 2f * (float)System.Math.PI);
                float radius = (float)System.Math.Sqrt(value);
                return new Vector2(radius * (float)System.Math.Cos(angle), radius * (float)System.Math.Sin(angle));
            }
        }
    }
}
