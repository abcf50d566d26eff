// Stand-in for the game engine's ParticleSystem: keeps its settings, particles and play state;
// draws and emits nothing. It counts as playing from Play until Stop, or until its duration has
// passed when it does not loop.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        private float duration_ = 5f;
        private bool loop_ = true;
        private bool playOnAwake_ = true;
        private bool emissionEnabled = true;
        private bool playing;
        private float startTime;
        private Particle[] particles = new Particle[0];

        public struct Particle
        {
            public Color32 color { get; set; }
        }

        public struct MainModule
        {
            private readonly ParticleSystem system;

            internal MainModule(ParticleSystem system) { this.system = system; }

            public float duration { get { return system.duration_; } set { system.duration_ = value; } }
            public bool loop { get { return system.loop_; } set { system.loop_ = value; } }
            public bool playOnAwake { get { return system.playOnAwake_; } set { system.playOnAwake_ = value; } }
        }

        public struct EmissionModule
        {
            private readonly ParticleSystem system;

            internal EmissionModule(ParticleSystem system) { this.system = system; }

            public bool enabled { get { return system.emissionEnabled; } set { system.emissionEnabled = value; } }
        }

        public MainModule main { get { return new MainModule(this); } }
        public EmissionModule emission { get { return new EmissionModule(this); } }

        public float duration { get { return duration_; } }
        public bool loop { get { return loop_; } set { loop_ = value; } }
        public bool enableEmission { get { return emissionEnabled; } set { emissionEnabled = value; } }
        public int maxParticles { get; set; } = 1000;

        public bool isPlaying
        {
            get { return playing && (loop_ || Time.time < startTime + duration_); }
        }

        public void Play()
        {
            playing = true;
            startTime = Time.time;
        }

        public void Stop()
        {
            playing = false;
        }

        public void Clear()
        {
            particles = new Particle[0];
        }

        public int GetParticles(Particle[] into)
        {
            int count = System.Math.Min(particles.Length, into.Length);
            System.Array.Copy(particles, into, count);
            return count;
        }

        public void SetParticles(Particle[] from, int size)
        {
            particles = new Particle[size];
            System.Array.Copy(from, particles, size);
        }
    }
}
