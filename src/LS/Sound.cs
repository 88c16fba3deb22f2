using UnityEngine;

namespace com.dornetro.unityLibraries.LS
{
	/// <summary>Sound channels.</summary>
	public class SE
	{
		public const int VOICE = 0;
		public const int SE1 = 1;
		public const int SE2 = 2;
		public const int SE3 = 3;
		public const int BGM = 4;
	}

	/// <summary>The channel a sound plays on: voices on the voice channel, effects on SE1.</summary>
	public class SoundMode
	{
		public const int Voice = 0;
		public const int SE = 1;
	}

	/// <summary>
	/// Plays sounds from Resources, one audio source a channel, unless the player has switched
	/// sound off; that choice is saved.
	/// </summary>
	public class Sound
	{
		const string EnableKey = "SoundEnable";

		static AudioSource[] channels;

		static AudioSource Channel(int channel)
		{
			if (channels == null)
			{
				GameObject soundObject = new GameObject("Sound");
				channels = new AudioSource[SE.BGM + 1];
				for (int i = 0; i < channels.Length; i++)
				{
					channels[i] = soundObject.AddComponent<AudioSource>();
				}
			}
			return channels[channel];
		}

		static bool Enabled => PlayerPrefs.GetInt(EnableKey, 1) == 1;

		public static void PlaySE(string path, int channel = SoundMode.SE, float volume = 1f)
		{
			if (!Enabled)
			{
				return;
			}
			AudioSource source = Channel(channel);
			source.clip = Resources.Load<AudioClip>(path);
			source.volume = volume;
			source.Play();
		}

		public static void StopSE(int channel)
		{
			Channel(channel).Stop();
		}

		public static bool IsPlayingSE(int channel)
		{
			return Channel(channel).isPlaying;
		}

		public static void AllSoundStop()
		{
			for (int i = 0; i <= SE.BGM; i++)
			{
				StopSE(i);
			}
		}

		public static void SetBGMVolume(float volume)
		{
			Channel(SE.BGM).volume = volume;
		}

		/// <summary>
		/// Shows the saved on/off state on the switch; unless onlyRefresh, it first flips that
		/// state and saves it, and switching off stops what is playing.
		/// </summary>
		public static void SoundEnableToggle(GameObject soundSwitch, string onSprite, string offSprite, bool onlyRefresh)
		{
			if (!onlyRefresh)
			{
				PlayerPrefs.SetInt(EnableKey, Enabled ? 0 : 1);
				PlayerPrefs.Save();
				if (!Enabled)
				{
					AllSoundStop();
				}
			}
			ImageUtils.ChangeSprite(soundSwitch, Enabled ? onSprite : offSprite);
		}
	}
}
