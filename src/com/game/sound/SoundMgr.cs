using System.Collections.Generic;
using com.game.module.test;

namespace com.game.sound
{
	/// <summary>
	/// The game's sounds: keeps the volumes, the mute switch and which sounds play (by sound id);
	/// the engine makes no sound.
	/// </summary>
	public class SoundMgr : Singleton<SoundMgr>
	{
		/// <summary>
		/// Scene music volume, 0 to 1.
		/// </summary>
		public float SceneVolumn = 1f;
		/// <summary>
		/// Effect (UI, skill, speech) volume, 0 to 1.
		/// </summary>
		public float EffectVolumn = 1f;
		public bool Mute;
		/// <summary>
		/// MuteAll silences everything until NoMuteAll, whatever Mute says.
		/// </summary>
		private bool allMuted;

		/// <summary>
		/// The ids of the looping sounds playing (the scene music among them).
		/// </summary>
		public List<string> playingList = new List<string>();
		public string sceneAudio;
		/// <summary>
		/// The id of the last sound played once.
		/// </summary>
		public string lastPlayed;

		public string GetUISoundAssetPath(string id)
		{
			return "Sound/UI/" + id + ".assetbundle";
		}

		public void PlayUIAudio(string id, float delay = 0f, bool loop = false)
		{
			Play(id, loop);
		}

		/// <summary>
		/// The last flag is passed false by every caller that gives it.
		/// </summary>
		public void PlaySpeakAudio(string id, float delay = 0f, bool loop = false, bool flag = false)
		{
			Play(id, loop);
		}

		public void PlaySkillAudio(string id, float delay, float volume, bool loop)
		{
			Play(id, loop);
		}

		/// <summary>
		/// The scene music: one at a time.
		/// </summary>
		public void PlaySceneAudio(string id, bool loop)
		{
			if (sceneAudio != null)
			{
				playingList.Remove(sceneAudio);
			}
			sceneAudio = id;
			Play(id, true);
		}

		private void Play(string id, bool loop)
		{
			if (Mute || allMuted)
			{
				return;
			}
			if (!loop)
			{
				lastPlayed = id;
			}
			else if (!playingList.Contains(id))
			{
				playingList.Add(id);
			}
		}

		public void Stop(string id, bool fadeOut = false)
		{
			playingList.Remove(id);
			if (sceneAudio == id)
			{
				sceneAudio = null;
			}
		}

		public void MuteAll()
		{
			allMuted = true;
			playingList.Clear();
			sceneAudio = null;
		}

		public void NoMuteAll()
		{
			allMuted = false;
		}
	}
}
