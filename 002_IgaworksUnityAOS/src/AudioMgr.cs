/*
 * Plays background music and named sound effects through a pool of AudioSource components. Every
 * source sits on one GameObject that Init creates at the main camera's position, so Init must run
 * before any other call. Init also loads every clip under a lookup key: music goes through one
 * dedicated source, and each sound effect gets its own pooled source. The first PlaySound for a
 * name reserves a free source for that name, and every later call for the same name reuses that
 * source. Music and sound are both skipped when the matching option value is 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public static class AudioMgr {
	/// <summary>
	/// Every pooled effect source, in creation order. Init adds 20, and GetEmptySound adds more on
	/// demand until there are MAX_SOUND_COUNT (100).
	/// </summary>
	private static ArrayList audioSounds_ = new ArrayList ();
	private static AudioSource bgmSource_;
	private static Dictionary<string,AudioClip> audioClips_ = new Dictionary<string,AudioClip> ();
	/// <summary>
	/// Maps a sound key to the pooled source reserved for it. An entry is only ever added, so a
	/// name keeps its source for the life of the program.
	/// </summary>
	private static Dictionary<string,AudioSound> playingAudioSounds_ = new Dictionary<string,AudioSound> ();
	private static GameObject audioObj_;
	private const int MAX_SOUND_COUNT = 100;
	private const int DEFAULT_SOUND_COUNT = 20;
	/// <summary>
	/// Wraps one pooled AudioSource. used_ marks it as reserved for a sound name; nothing in
	/// AudioMgr ever sets it back to false.
	/// </summary>
	private class AudioSound {
		public AudioSource audioSource_;
		public bool used_;
		
		public AudioSound () {
		}
		
		/// <summary>
		/// A source can be handed out only if it is unreserved and either has no clip or is not
		/// currently playing.
		/// </summary>
		public bool IsReusable () {
			if (used_) {
				return false;
			}
			if (audioSource_.clip != null) {
				if (audioSource_.isPlaying) {
					return false;
				}
			}
			return true;
		}
	}
	
	/// <summary>
	/// Builds the audio object, the music source and the first 20 pooled sources, then fills the
	/// clip table. A second call would throw at the first Add, because Dictionary.Add rejects a key
	/// that is already present.
	/// </summary>
	public static bool Init (Main main) {
		AudioClip clip;
		GameObject camera = GameObject.Find ("Main Camera");
		audioObj_ = new GameObject ("AudioObject");
		audioObj_.transform.position = camera.transform.position;
		bgmSource_ = audioObj_.AddComponent<AudioSource> ();
		for (int i = 0 ; i < DEFAULT_SOUND_COUNT ; i++) {
			NewAudioSound ();
		}
		
		// Several keys differ from their resource file names (Sounds/boom is stored as
		// "boom-bomb", Sounds/start as "ready-go"), and callers must use the key. A clip that
		// fails to load is stored as null.
		clip = (AudioClip)Resources.Load ("Sounds/bgm1");
		audioClips_.Add ("bgm1", clip);		
		clip = (AudioClip)Resources.Load ("Sounds/bgm2");
		audioClips_.Add ("bgm2", clip);		
		clip = (AudioClip)Resources.Load ("Sounds/spin-bgm");
		audioClips_.Add ("spin-bgm", clip);
		clip = (AudioClip)Resources.Load ("Sounds/boom");
		audioClips_.Add ("boom-bomb", clip);
		clip = (AudioClip)Resources.Load ("Sounds/boom-rand");
		audioClips_.Add ("boom-cham", clip);
		clip = (AudioClip)Resources.Load ("Sounds/pang2");
		audioClips_.Add ("pang2", clip);
		clip = (AudioClip)Resources.Load ("Sounds/pang-link");
		audioClips_.Add ("pang-link", clip);
		clip = (AudioClip)Resources.Load ("Sounds/start");
		audioClips_.Add ("ready-go", clip);
		clip = (AudioClip)Resources.Load ("Sounds/drag1");
		audioClips_.Add ("drag1", clip);
		clip = (AudioClip)Resources.Load ("Sounds/drag-last");
		audioClips_.Add ("drag-last", clip);
		clip = (AudioClip)Resources.Load ("Sounds/time");
		audioClips_.Add ("timer", clip);
		clip = (AudioClip)Resources.Load ("Sounds/coin");
		audioClips_.Add ("coin", clip);
		clip = (AudioClip)Resources.Load ("Sounds/game-end-best");
		audioClips_.Add ("game-end-best", clip);
		clip = (AudioClip)Resources.Load ("Sounds/game-end-normal");
		audioClips_.Add ("game-end-normal", clip);
		clip = (AudioClip)Resources.Load ("Sounds/combo-mode-on");
		audioClips_.Add ("combo-mode-on", clip);
		clip = (AudioClip)Resources.Load ("Sounds/combo-mode");
		audioClips_.Add ("combo-mode", clip);
		clip = (AudioClip)Resources.Load ("Sounds/combo-mode-off");
		audioClips_.Add ("combo-mode-off", clip);
		clip = (AudioClip)Resources.Load ("Sounds/lock");
		audioClips_.Add ("lock", clip);
		clip = (AudioClip)Resources.Load ("Sounds/time-up");
		audioClips_.Add ("time-up", clip);
		clip = (AudioClip)Resources.Load ("Sounds/fever-time");
		audioClips_.Add ("fever-time", clip);
		clip = (AudioClip)Resources.Load ("Sounds/pang1-6");
		audioClips_.Add ("pang1-6", clip);
		clip = (AudioClip)Resources.Load ("Sounds/pang1-black");
		audioClips_.Add ("pang1-black", clip);
		clip = (AudioClip)Resources.Load ("Sounds/pang1-blue");
		audioClips_.Add ("pang1-blue", clip);
		clip = (AudioClip)Resources.Load ("Sounds/pang1-brown");
		audioClips_.Add ("pang1-brown", clip);
		clip = (AudioClip)Resources.Load ("Sounds/pang1-pink");
		audioClips_.Add ("pang1-pink", clip);
		clip = (AudioClip)Resources.Load ("Sounds/pang1-red");
		audioClips_.Add ("pang1-red", clip);
		clip = (AudioClip)Resources.Load ("Sounds/pang1-violet");
		audioClips_.Add ("pang1-violet", clip);
		clip = (AudioClip)Resources.Load ("Sounds/pang1-yellow");
		audioClips_.Add ("pang1-yellow", clip);
		clip = (AudioClip)Resources.Load ("Sounds/good");
		audioClips_.Add ("good", clip);
		clip = (AudioClip)Resources.Load ("Sounds/wow");
		audioClips_.Add ("wow", clip);
		clip = (AudioClip)Resources.Load ("Sounds/nice");
		audioClips_.Add ("nice", clip);
		clip = (AudioClip)Resources.Load ("Sounds/ohyea");
		audioClips_.Add ("ohyea", clip);
		clip = (AudioClip)Resources.Load ("Sounds/btn-click");
		audioClips_.Add ("btn-click", clip);
		clip = (AudioClip)Resources.Load ("Sounds/boom-frog");
		audioClips_.Add ("boom-frog", clip);
		clip = (AudioClip)Resources.Load ("Sounds/conglatulation");
		audioClips_.Add ("level-up", clip);
		clip = (AudioClip)Resources.Load ("Sounds/rank-up");
		audioClips_.Add ("rank-up", clip);
		clip = (AudioClip)Resources.Load ("Sounds/spin");
		audioClips_.Add ("spin", clip);
		clip = (AudioClip)Resources.Load ("Sounds/arrow");
		audioClips_.Add ("arrow", clip);
		clip = (AudioClip)Resources.Load ("Sounds/bottlecap");
		audioClips_.Add ("bottlecap", clip);
		clip = (AudioClip)Resources.Load ("Sounds/retry");
		audioClips_.Add ("retry", clip);
		return true;
	}
	
	/// <summary>
	/// Maps a logical name to a clip key: "main-bgm" uses bgm2, "play-bgm" uses bgm1 and
	/// "roulette-bgm" uses spin-bgm. Any other name leaves clip null and returns without touching
	/// the current music.
	/// </summary>
	public static void PlayMusic (string musicName) {
		if (Main.I.optionData.music == 0) {
			return;
		}
		AudioClip clip = null;
		switch (musicName) {
		case "main-bgm":
			clip = audioClips_ ["bgm2"];
			break;
		case "play-bgm":
			clip = audioClips_ ["bgm1"];
			break;
		case "roulette-bgm":
			clip = audioClips_ ["spin-bgm"];
			break;
		}
		if (clip == null) {
			return;
		}
		// The source is stopped and swapped only when the requested clip differs from the current
		// one. Asking again for the track that is already playing lets it continue instead of
		// restarting it.
		if (bgmSource_.clip == null || !bgmSource_.clip.Equals (clip)) {
			bgmSource_.Stop ();
			bgmSource_.clip = clip;
		}
		if (!bgmSource_.isPlaying) {
			bgmSource_.loop = true;
			bgmSource_.Play ();			
		}
	}
	
	public static void StopMusic () {
		bgmSource_.Stop ();
	}
	
	private static AudioSound FindPlayingSound (string soundName) {
		AudioSound sound;
		if (playingAudioSounds_.TryGetValue (soundName, out sound)) {
			return sound;
		}
		return null;
	}
	
	/// <summary>
	/// Restarts the named effect from the beginning on its reserved source, or reserves a free
	/// pooled source on first use. The name must be a key loaded by Init, or the indexer at the end
	/// throws KeyNotFoundException.
	/// </summary>
	public static void PlaySound (string soundName, bool loop = false) {
		if (Main.I.optionData.sound == 0) {
			return;
		}
		AudioSound sound;
		AudioSound playingSound;
		playingSound = FindPlayingSound (soundName);
		if (playingSound != null) {
			if (playingSound.audioSource_.isPlaying) {
				playingSound.audioSource_.Stop ();
			}
			sound = playingSound;
		} else {
			sound = GetEmptySound ();
			sound.used_ = true;
			playingAudioSounds_.Add (soundName, sound);
		}
		sound.audioSource_.clip = audioClips_ [soundName];
		sound.audioSource_.loop = loop;
		sound.audioSource_.Play ();
	}
	
	/// <summary>
	/// Only stops playback. The source stays reserved for this name, so IsPlaying then returns
	/// false and the next PlaySound reuses the same source.
	/// </summary>
	public static void StopSound (string soundName) {
		AudioSound sound;
		sound = FindPlayingSound (soundName);
		if (sound == null) {
			return;
		}
		if (sound.audioSource_.isPlaying) {
			sound.audioSource_.Stop ();				
		}
	}

	/// <summary>
	/// Walks the whole pool, including sources not yet reserved. Any source whose clip is named
	/// "btn-click" keeps playing. The music source is not part of the pool and is left running.
	/// </summary>
	public static void StopSoundAll () {
		for (int i = 0; i < audioSounds_.Count; i++) {
			AudioSound sound = (AudioSound)audioSounds_ [i];
			if (sound.audioSource_.clip != null) {
				if (sound.audioSource_.clip.name.Equals("btn-click")) {
					continue;
				}
			}
			sound.audioSource_.Stop();
		}
	}
	
	public static bool IsPlaying (string soundName) {
		AudioSound sound;
		sound = FindPlayingSound (soundName);
		if (sound != null) {
			if (sound.audioSource_.isPlaying) {
				return true;
			}
		}
		return false;
	}
	
	/// <summary>
	/// Returns the first pooled source that IsReusable accepts. If none qualifies, it grows the
	/// pool, or returns null once the pool holds 100 sources.
	/// </summary>
	static AudioSound GetEmptySound () {
		AudioSound soundTmp;
		for (int i = 0; i < audioSounds_.Count; i++) {
			soundTmp = (AudioSound)audioSounds_ [i];
			if (soundTmp.IsReusable ()) {
				return soundTmp;
			}
		}
		if (audioSounds_.Count >= MAX_SOUND_COUNT) {
			return null;
		}
		soundTmp = NewAudioSound ();
		return soundTmp;		
	}
	
	/// <summary>
	/// Adds another AudioSource to the shared audio object and registers it in the pool as
	/// unreserved. audioObj_ must already exist, so this relies on Init having run.
	/// </summary>
	static AudioSound NewAudioSound () {
		AudioSound audioSound = new AudioSound ();
		audioSound.audioSource_ = audioObj_.AddComponent<AudioSource> ();
		audioSound.used_ = false;
		audioSounds_.Add (audioSound);
		return audioSound;
	}
}
