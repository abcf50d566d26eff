// Stand-in for the game engine's AnimationCurve: keys of time, value and tangents, evaluated as
// cubic Hermite segments and held flat before the first key and after the last.
namespace UnityEngine
{
    public class AnimationCurve
    {
        private readonly float[] times;
        private readonly float[] values;
        private readonly float[] tangents;

        private AnimationCurve(float[] times, float[] values, float[] tangents)
        {
            this.times = times;
            this.values = values;
            this.tangents = tangents;
        }

        /// <summary>A straight line between two keys; one constant key when both times are equal.</summary>
        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            if (timeStart == timeEnd)
                return new AnimationCurve(new[] { timeStart }, new[] { valueStart }, new[] { 0f });
            float tangent = (valueEnd - valueStart) / (timeEnd - timeStart);
            return new AnimationCurve(new[] { timeStart, timeEnd }, new[] { valueStart, valueEnd }, new[] { tangent, tangent });
        }

        public float Evaluate(float time)
        {
            int last = times.Length - 1;
            if (time <= times[0])
                return values[0];
            if (time >= times[last])
                return values[last];
            int i = 0;
            while (time > times[i + 1])
                i++;
            float dt = times[i + 1] - times[i];
            float t = (time - times[i]) / dt;
            float t2 = t * t, t3 = t2 * t;
            return (2 * t3 - 3 * t2 + 1) * values[i] + (t3 - 2 * t2 + t) * dt * tangents[i]
                + (-2 * t3 + 3 * t2) * values[i + 1] + (t3 - t2) * dt * tangents[i + 1];
        }
    

        /// <summary>A curve through the keys, in time order as given; each key keeps its out tangent.</summary>
        public AnimationCurve(params Keyframe[] keys)
            : this(System.Array.ConvertAll(keys, k => k.time), System.Array.ConvertAll(keys, k => k.value), System.Array.ConvertAll(keys, k => k.outTangent))
        {
        }

        public int length
        {
            get { return times.Length; }
        }

        public Keyframe this[int index]
        {
            get { return new Keyframe(times[index], values[index]) { inTangent = tangents[index], outTangent = tangents[index] }; }
        }
}
}
