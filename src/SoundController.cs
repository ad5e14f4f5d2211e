using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays sounds by name: one AudioSource per name on a kept GameObject, its clip loaded from
/// Resources "Sounds/" + name.
/// </summary>
public static class SoundController
{
	private static GameObject holder;

	private static readonly Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();

	/// <summary>
	/// With restart false, a sound that is already playing goes on.
	/// </summary>
	public static void Play(string name, bool loop = false, bool restart = true)
	{
		AudioSource source = GetSource(name);
		if (!restart && source.isPlaying)
		{
			return;
		}
		source.loop = loop;
		source.Play();
	}

	public static void Stop(string name)
	{
		GetSource(name).Stop();
	}

	private static AudioSource GetSource(string name)
	{
		if (holder == null)
		{
			holder = new GameObject("Sounds");
			Object.DontDestroyOnLoad(holder);
			sources.Clear();
		}
		AudioSource source;
		if (!sources.TryGetValue(name, out source))
		{
			source = holder.AddComponent<AudioSource>();
			source.clip = Resources.Load<AudioClip>("Sounds/" + name);
			sources[name] = source;
		}
		return source;
	}
}
