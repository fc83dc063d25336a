// Stand-in for Unity: ParticleSystem (playing state only; no particles).
namespace UnityEngine
{
	public sealed class ParticleSystem : Component
	{
		/// <summary>
		/// Only sets flags; unlike Unity, no particles are emitted.
		/// </summary>
		public bool isPlaying { get; private set; }
		public bool isPaused { get; private set; }

		public void Play(bool withChildren)
		{
			isPlaying = true;
			isPaused = false;
			if (withChildren)
				foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>())
					if (child != this)
						child.Play(false);
		}

		public void Pause(bool withChildren)
		{
			isPlaying = false;
			isPaused = true;
			if (withChildren)
				foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>())
					if (child != this)
						child.Pause(false);
		}
	}
}
