// Stand-in for the uTools tween package: moves an alpha over a duration and prints where it ends.
using UnityEngine;

namespace uTools
{
	public enum PlayDirection { Forward, Reverse }

	public class uTweenAlpha : MonoBehaviour
	{
		public float duration = 0.3f;
		public float alpha;
		private float target;

		public void Play(PlayDirection direction)
		{
			target = direction == PlayDirection.Forward ? 1f : 0f;
		}

		void Update()
		{
			if (alpha != target)
			{
				alpha = System.Math.Clamp(alpha + (target > alpha ? 1 : -1) * Time.deltaTime / duration, 0f, 1f);
				if (alpha == target)
				{
					Debug.Log("[" + gameObject.name + "] alpha " + alpha);
				}
			}
		}
	}
}
