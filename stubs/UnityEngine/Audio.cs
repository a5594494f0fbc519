// Stand-in for the Unity engine (not the engine itself): nothing is played. Audio sources, clips
// and the low-pass filter keep the values the scripts set and read.
namespace UnityEngine
{
	public enum AudioRolloffMode { Linear }

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f, pitch = 1f, maxDistance, minDistance, dopplerLevel;
		public bool loop, playOnAwake = true, bypassReverbZones;
		public AudioRolloffMode rolloffMode;
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
		}

		public void PlayDelayed(float delay)
		{
			isPlaying = true;
		}

		public void Stop()
		{
			isPlaying = false;
		}
	}

	public class AudioLowPassFilter : Behaviour
	{
		public float cutoffFrequency = 5000f;
	}
}
