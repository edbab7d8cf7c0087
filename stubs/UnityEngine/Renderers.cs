// Stand-in for the Unity engine's renderers and audio: they keep what the scripts set (sprite,
// text, enabled, volume, the clip playing); nothing is drawn or played.
namespace UnityEngine
{
	public class Renderer : Component
	{
		public bool enabled = true;
		public string sortingLayerName = "Default";
		public int sortingOrder;
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
	}

	public class ParticleRenderer : Renderer { }

	public class TextMesh : Component
	{
		public string text = string.Empty;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;
		/// <summary>The clips played with PlayOneShot, in order.</summary>
		public readonly System.Collections.Generic.List<AudioClip> oneShots = new System.Collections.Generic.List<AudioClip>();

		public void Play() { isPlaying = clip != null; }

		public void Stop() { isPlaying = false; }

		public void PlayOneShot(AudioClip oneShot) { oneShots.Add(oneShot); }
	}
}
