// Stand-in for Spine.AnimationState (spine-csharp): one track; SetAnimation replaces it, AddAnimation queues an
// animation that starts when the current one ends. Every animation lasts Length seconds of (scaled) time.
using System.Collections.Generic;

namespace Spine {
	public class AnimationState {
		public const float Length = 1f;

		readonly Queue<string> queue = new Queue<string>();
		float time;

		/// <summary>Name of the animation playing on track 0 (null before any), for the host to print.</summary>
		public string CurrentName { get; private set; }

		public void SetAnimation(int trackIndex, string animationName, bool loop) {
			queue.Clear();
			CurrentName = animationName;
			time = 0;
		}

		public void AddAnimation(int trackIndex, string animationName, bool loop, float delay) {
			if (CurrentName == null) SetAnimation(trackIndex, animationName, loop);
			else queue.Enqueue(animationName);
		}

		public void Update(float delta) {
			time += delta;
			while (time >= Length && queue.Count > 0) {
				CurrentName = queue.Dequeue();
				time -= Length;
			}
		}
	}
}
