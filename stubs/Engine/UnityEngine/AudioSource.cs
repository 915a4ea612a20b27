// Stand-in for UnityEngine.AudioSource (Unity 4.6): records the play state without sound; a clip with a length
// plays for that long of real time (Time.realtimeSinceStartup), a clip without one plays until stopped.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        bool playing;
        float startedAt;     // real time at which the clip's position was 0
        float pausedTime;    // position kept while paused or stopped
        float oneShotEnd;    // real time the last PlayOneShot ends

        static float Now { get { return Time.realtimeSinceStartup; } }
        float Length { get { return clip != null ? clip.length : 0f; } }

        public bool isPlaying
        {
            get
            {
                if (playing && !loop && Length > 0f && Now - startedAt >= Length) { playing = false; pausedTime = 0f; }
                return playing || Now < oneShotEnd;
            }
        }

        public float time
        {
            get
            {
                if (!isPlaying || !playing) return pausedTime;
                float t = Now - startedAt;
                return loop && Length > 0f ? t % Length : t;
            }
            set
            {
                if (isPlaying && playing) startedAt = Now - value;
                else pausedTime = value;
            }
        }

        public void Play()
        {
            if (clip == null) return;
            startedAt = Now - (isPlaying && playing ? 0f : pausedTime);  // Play while playing restarts; after Pause it resumes
            playing = true;
        }

        public void Pause()
        {
            if (!isPlaying || !playing) return;
            pausedTime = time;
            playing = false;
        }

        public void Stop() { playing = false; pausedTime = 0f; oneShotEnd = 0f; }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            if (clip != null && clip.length > 0f) oneShotEnd = System.Math.Max(oneShotEnd, Now + clip.length);
        }
    }
}
