using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sound effects and music that the core asks for, played through AudioSources on one kept object
/// (one source per SE id, one for the BGM). Clips are found by id in Resources (Sound/se_NNNN,
/// Sound/bgm_NNNN); an id with no clip plays nothing, but its source keeps the state.
/// </summary>
public static class Sound
{
	/// <summary>Non-zero while the BGM fades out; NativeManager then calls SystemUpdate each frame.</summary>
	public static int s_bgmState = 0;

	static GameObject l_obj;
	static AudioSource l_bgm;
	static Dictionary<int, AudioSource> l_se = new Dictionary<int, AudioSource>();
	static List<AudioSource> l_paused = new List<AudioSource>();
	static float l_fadeStep;

	// Made on first use and kept across scene loads.
	static void Root()
	{
		if (l_obj == null) {
			l_obj = new GameObject("Sound");
			Object.DontDestroyOnLoad(l_obj);
			l_bgm = l_obj.AddComponent<AudioSource>();
			l_bgm.loop = true;
			l_se.Clear();
			l_paused.Clear();
			s_bgmState = 0;
		}
	}

	static AudioClip Clip(string kind, int id)
	{
		return Resources.Load("Sound/" + kind + "_" + id.ToString("D4"), typeof(AudioClip)) as AudioClip;
	}

	static AudioSource SE(int id)
	{
		Root();
		AudioSource src;
		if (!l_se.TryGetValue(id, out src)) {
			l_se[id] = src = l_obj.AddComponent<AudioSource>();
			src.clip = Clip("se", id);
		}
		return src;
	}

	/// <summary>Plays the SE from its start, cutting it if it still plays.</summary>
	public static void PlaySE(int id)
	{
		SE(id).Play();
	}

	public static void StopSE(int id)
	{
		SE(id).Stop();
	}

	/// <summary>Starts the BGM at full volume in place of the current one, ending any fade.</summary>
	public static void PlayBGM(int id)
	{
		Root();
		l_bgm.clip = Clip("bgm", id);
		l_bgm.volume = 1;
		l_bgm.Play();
		s_bgmState = 0;
	}

	/// <summary>Fades the BGM out over the given frames; 0 stops it at once.</summary>
	public static void StopBGM(int frames)
	{
		Root();
		if (frames > 0) {
			l_fadeStep = l_bgm.volume / frames;
			s_bgmState = 1;
		} else {
			l_bgm.Stop();
			s_bgmState = 0;
		}
	}

	/// <summary>One frame of the BGM fade; the BGM stops when its volume reaches 0.</summary>
	public static void SystemUpdate()
	{
		Root();
		l_bgm.volume -= l_fadeStep;
		if (l_bgm.volume <= 0) {
			l_bgm.Stop();
			s_bgmState = 0;
		}
	}

	/// <summary>Pauses every playing source (the quit dialog), or resumes those it paused.</summary>
	public static void SystemPause(bool pause)
	{
		Root();
		if (pause) {
			List<AudioSource> all = new List<AudioSource>(l_se.Values);
			all.Add(l_bgm);
			foreach (AudioSource src in all) {
				if (src.isPlaying) {
					src.Pause();
					l_paused.Add(src);
				}
			}
		} else {
			foreach (AudioSource src in l_paused) {
				src.Play();
			}
			l_paused.Clear();
		}
	}
}
