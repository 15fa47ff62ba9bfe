// Stand-in for Unity's media and render types the scripts name. There is no rendering or audio here:
// a clip or font is only its name, and an AudioSource prints the name of the clip it plays.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class Font : Object
	{
	}

	public class Texture : Object
	{
	}

	public enum TextureFormat
	{
		RGB24 = 3
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height, TextureFormat format, bool mipChain)
		{
		}

		public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
		{
		}

		public void Apply()
		{
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = clip != null;
			Console.WriteLine("[Sound] " + clip?.name + (loop ? " (loop)" : string.Empty));
		}

		public void PlayOneShot(AudioClip oneShot)
		{
			Console.WriteLine("[Sound] " + oneShot?.name);
		}

		public void Pause() => isPlaying = false;
		public void Stop() => isPlaying = false;
	}

	public class Animation : Behaviour
	{
		public bool isPlaying => false;

		public bool Play() => true;
		public bool Play(string animation) => true;
	}

	public class Light : Behaviour
	{
		public float intensity = 1f;
	}
}
