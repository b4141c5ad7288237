using UnityEngine;
using System.Collections;

/// <summary>
/// Plays the sounds named by its children, each an AudioSource. The first one of a scene is the
/// main one (instance); others, such as "Gunshots" and "Ambiance", are reached by name.
/// A name it doesn't hold is ignored, so a call can go to every SoundManager.
/// </summary>
public class SoundManager : MonoBehaviour
{
	public static SoundManager instance { get; private set; }

	private void Awake()
	{
		if(instance == null)
		{
			instance = this;
		}
	}

	private AudioSource getSource(string a_name)
	{
		Transform child = transform.FindChild(a_name);
		return child == null ? null : child.GetComponent<AudioSource>();
	}

	public void play(string a_name)
	{
		AudioSource source = getSource(a_name);
		if(source != null) source.Play();
	}

	public void stop(string a_name)
	{
		AudioSource source = getSource(a_name);
		if(source != null) source.Stop();
	}

	public void setVolume(string a_name, float a_volume)
	{
		AudioSource source = getSource(a_name);
		if(source != null) source.volume = a_volume;
	}

	/// <summary>
	/// Fades a sound up to full volume, or down to silence and then stops it.
	/// </summary>
	public void fade(string a_name, float a_duration, bool a_in)
	{
		AudioSource source = getSource(a_name);
		if(source != null) StartCoroutine(cr_fade(source, a_duration, a_in));
	}

	public void fadeAll(float a_duration, bool a_in)
	{
		foreach(AudioSource source in GetComponentsInChildren<AudioSource>())
		{
			if(source.isPlaying) StartCoroutine(cr_fade(source, a_duration, a_in));
		}
	}

	private IEnumerator cr_fade(AudioSource a_source, float a_duration, bool a_in)
	{
		float initial = a_source.volume;
		float final = a_in ? 1 : 0;
		float startTime = Time.time;
		while(Time.time - startTime < a_duration)
		{
			a_source.volume = Mathf.Lerp(initial, final, (Time.time - startTime) / a_duration);
			yield return null;
		}
		a_source.volume = final;
		if(!a_in) a_source.Stop();
	}
}
