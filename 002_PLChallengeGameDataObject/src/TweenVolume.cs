/*
 * Fades an audio source's volume between two levels, using a source on this object or, failing
 * that, on a child.
 */
using UnityEngine;

[AddComponentMenu("NGUI/Tween/Volume")]
public class TweenVolume : UITweener
{
	public float from;
	public float to = 1f;

	AudioSource mSource;

	/// <summary>
	/// Get the cached 'AudioSource'.
	/// </summary>

	public AudioSource audioSource
	{
		// Checks this object first, then its children. If neither has a source, it logs an error,
		// disables this tweener and returns null, and the lookup runs again on the next access.
		get
		{
			if (mSource == null)
			{
				mSource = audio;

				if (mSource == null)
				{
					mSource = GetComponentInChildren<AudioSource>();

					if (mSource == null)
					{
						Debug.LogError("TweenVolume needs an AudioSource to work with", this);
						enabled = false;
					}
				}
			}
			return mSource;
		}
	}

	public float volume
	{
		get
		{
			return audioSource.volume;
		}

		set
		{
			audioSource.volume = value;
		}
	}

	protected override void OnUpdate (float factor)
	{
		volume = from * (1f - factor) + to * factor;
		// mSource was filled by the volume setter on the line above. The source is switched off at
		// 0.01 or below and back on above that; for example, a fade from 1 to 0 at factor 0.995
		// gives 0.005 and disables it.
		mSource.enabled = mSource.volume > 0.01f;
	}

	static public TweenVolume Begin (GameObject go, float duration, float targetVolume)
	{
		TweenVolume comp = UITweener.Begin<TweenVolume>(go, duration);
		// Starts from the source's current volume.
		comp.from = comp.volume;
		comp.to = targetVolume;
		return comp;
	}
}
