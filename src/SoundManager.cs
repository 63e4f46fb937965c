using System.Collections;
using UnityEngine;

/// <summary>
/// Plays the music and the sound effects; its sources survive scene loads
/// </summary>
public static class SoundManager {
	private static GameObject holder;
	private static AudioSource music;

	private static GameObject Holder() {
		if (holder == null) {
			holder = new GameObject("SoundManager");
			Object.DontDestroyOnLoad(holder);
			music = holder.AddComponent<AudioSource>();
		}
		return holder;
	}

	public static void PlayMusic(string name) {
		PlayMusic(name, true);
	}

	/**
	 * Plays one music track at a time; a track that is already playing goes on
	*/
	public static void PlayMusic(string name, bool loop) {
		Holder();
		if (music.isPlaying && music.clip.name == name) {
			return;
		}
		music.clip = (AudioClip)Resources.Load(name);
		music.loop = loop;
		music.volume = 1;
		music.Play();
	}

	/**
	 * Plays a clip over anything else, on a source that is free
	*/
	public static void PlaySoundEffect(string name) {
		AudioSource effect = null;
		foreach (AudioSource source in Holder().GetComponents<AudioSource>()) {
			if (source != music && !source.isPlaying) {
				effect = source;
			}
		}
		if (effect == null) {
			effect = holder.AddComponent<AudioSource>();
		}
		effect.clip = (AudioClip)Resources.Load(name);
		effect.Play();
	}

	public static void StopMusic() {
		Holder();
		music.Stop();
	}

	public static void StopAllSoundEffects() {
		foreach (AudioSource source in Holder().GetComponents<AudioSource>()) {
			if (source != music) {
				source.Stop();
			}
		}
	}

	/**
	 * Lowers the music's volume over about a second, then stops it
	*/
	public static IEnumerator FadeOutMusic() {
		Holder();
		for (float volume = 1; volume > 0; volume -= Time.deltaTime) {
			music.volume = volume;
			yield return null;
		}
		music.Stop();
	}
}
