// Stand-in for Unity's engine: audio clips and sources. Nothing is heard: each call that
// starts or stops a sound is reported to the host.
namespace UnityEngine
{
	public enum AudioDataLoadState
	{
		Unloaded,
		Loading,
		Loaded,
		Failed
	}

	public class AudioClip : Object
	{
		public float length { get; private set; }

		public AudioDataLoadState loadState
		{
			get { return AudioDataLoadState.Loaded; }
		}

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, length = (float)lengthSamples / frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		float delay;

		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }
		public float time { get; set; }

		public void Play()
		{
			PlayDelayed(0f);
		}

		public void PlayDelayed(float delay)
		{
			this.delay = delay;
			isPlaying = clip != null;
			if (isPlaying)
			{
				Host.ReportAudio(this, "play", clip);
			}
		}

		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1f);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip != null)
			{
				Host.ReportAudio(this, "oneshot", clip);
			}
		}

		public void Pause()
		{
			if (isPlaying)
			{
				isPlaying = false;
				Host.ReportAudio(this, "pause", clip);
			}
		}

		public void Stop()
		{
			if (isPlaying)
			{
				isPlaying = false;
				Host.ReportAudio(this, "stop", clip);
			}
			time = 0f;
		}

		// a frame of playing: the clip ends unless it loops
		internal void Advance(float deltaTime)
		{
			if (!isPlaying)
			{
				return;
			}
			if (delay > 0f)
			{
				delay -= deltaTime;
				return;
			}
			time += deltaTime;
			if (time >= clip.length)
			{
				if (loop)
				{
					time -= clip.length;
				}
				else
				{
					isPlaying = false;
					time = 0f;
					Host.ReportAudio(this, "end", clip);
				}
			}
		}
	}
}
