// Stand-in for ParticleSystem: state only (playing, emission); nothing is drawn. A system that does not loop stops
// emitting once its duration has passed (simulated time), as the mini game waits for.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        public bool loop = true;
        public float duration = 5f;
        readonly EmissionModule emissionModule = new EmissionModule();
        bool playing;
        float startTime;

        public EmissionModule emission { get { return emissionModule; } }
        public bool isEmitting { get { return playing && emissionModule.enabled && (loop || Time.time - startTime < duration); } }

        public void Play() { playing = true; startTime = Time.time; }
        public void Stop() { playing = false; }

        public class EmissionModule
        {
            public bool enabled { get; set; } = true;
        }
    }
}
