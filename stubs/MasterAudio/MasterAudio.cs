// Stand-in for Master Audio (Dark Tonic): silent; it keeps the playlist and the volume state.
using System.Collections.Generic;
using UnityEngine;
using DarkTonic.MasterAudio;

public class MasterAudio : MonoBehaviour
{
	public class AudioInfo
	{
		public AudioSource Source = new AudioSource();
		public SoundGroupVariation Variation = new SoundGroupVariation();
	}

	public class AudioGroupInfo
	{
		public List<AudioInfo> Sources = new List<AudioInfo> { new AudioInfo() };
	}

	public static float PlaylistMasterVolume = 1f;
	public static string PlaylistName;
	public static readonly Dictionary<string, float> BusVolumes = new Dictionary<string, float>();
	public static readonly PlaylistController OnlyPlaylistController = new PlaylistController();

	/// <summary>
	/// Every play and stop call here ignores its sound or bus name and plays nothing, where Master
	/// Audio plays or stops the named sound group or bus.
	/// </summary>
	public static void PlaySoundAndForget(string sound) { }
	public static void PlaySound3DAndForget(string sound, Transform source) { }
	public static void PlaySound3DAtVector3AndForget(string sound, Vector3 position) { }
	public static void PlaySound3DFollowTransformAndForget(string sound, Transform source) { }
	public static PlaySoundResult PlaySound(string sound) { return new PlaySoundResult(); }
	public static PlaySoundResult PlaySound3DAtVector3(string sound, Vector3 position) { return new PlaySoundResult(); }
	public static PlaySoundResult PlaySound3DFollowTransform(string sound, Transform source) { return new PlaySoundResult(); }
	public static AudioGroupInfo GetGroupInfo(string group) { return new AudioGroupInfo(); }
	public static void StopBus(string bus) { }
	public static void SetBusVolumeByName(string bus, float volume) { BusVolumes[bus] = volume; }

	public static void ChangePlaylistByName(string playlist, bool start)
	{
		PlaylistName = playlist;
		if (start)
		{
			OnlyPlaylistController.PlaylistState = PlaylistController.PlaylistStates.Playing;
		}
	}

	public static void StartPlaylist(string playlist) { ChangePlaylistByName(playlist, true); }

	/// <summary>The volume is set at once; nothing is heard either way.</summary>
	public static void FadePlaylistToVolume(float volume, float time) { PlaylistMasterVolume = volume; }
}

public class PlaylistController
{
	public enum PlaylistStates { Stopped, Playing }

	public PlaylistStates PlaylistState;
}

public class PlaySoundResult
{
	public SoundGroupVariation ActingVariation = new SoundGroupVariation();
}

namespace DarkTonic.MasterAudio
{
	public class SoundGroupVariation
	{
		public void Stop() { }
	}
}
