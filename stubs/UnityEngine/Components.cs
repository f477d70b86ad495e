// Stand-in for the game engine's camera, light, particles, sound and animation (UnityEngine): plain
// components that keep what the scripts set. Sound is printed, since there is no speaker.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60;
		public Color backgroundColor { get; set; }
	}

	public class Light : Behaviour
	{
		public float intensity { get; set; } = 1;
		public Color color { get; set; } = Color.white;
	}

	public static class RenderSettings
	{
		public static Color fogColor { get; set; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AudioClip : Object
	{
		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Console.WriteLine("[sound] plays " + clip.name + (loop ? " (looping)" : ""));
		}

		public void Stop()
		{
			if (isPlaying) {
				Console.WriteLine("[sound] stops " + clip.name);
			}
			isPlaying = false;
		}

		public void PlayOneShot(AudioClip oneShot) { Console.WriteLine("[sound] plays " + oneShot.name); }
	}

	public struct AnimatorStateInfo
	{
		public float normalizedTime;
		public int shortNameHash;
	}

	// A trigger starts the state of that name at 0; it reaches normalizedTime 1 after one second of
	// real time.
	public class Animator : Behaviour
	{
		private int m_nState;
		private float m_nStateStart = Time.realtimeSinceStartup;

		public float speed { get; set; } = 1;

		public static int StringToHash(string name) { return name.GetHashCode(); }

		public void SetTrigger(string name) { SetTrigger(StringToHash(name)); }

		public void SetTrigger(int id)
		{
			m_nState = id;
			m_nStateStart = Time.realtimeSinceStartup;
		}

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
		{
			return new AnimatorStateInfo { normalizedTime = Time.realtimeSinceStartup - m_nStateStart, shortNameHash = m_nState };
		}
	}
}
