using UnityEngine;

/// <summary>
/// 声音管理：背景音乐（循环）和音效，各有音量，保存在 PlayerPrefs 里。
/// Kept across scene loads, like timerManager.
/// </summary>
public class audioManager : MonoBehaviour
{
	static audioManager instance;
	const string mainVolumeKey = "mainVolume";
	const string effectVolumeKey = "effectVolume";

	AudioSource mainSource;
	AudioSource effectSource;
	string mainPath;

	static public audioManager GetInstance()
	{
		if (instance == null)
		{
			GameObject go = new GameObject("audioManager");
			instance = go.AddComponent(typeof(audioManager)) as audioManager;
			DontDestroyOnLoad(go);
		}
		return instance;
	}

	void Awake()
	{
		mainSource = gameObject.AddComponent<AudioSource>();
		mainSource.playOnAwake = false;
		mainSource.loop = true;
		mainSource.volume = GetVolume(true);
		effectSource = gameObject.AddComponent<AudioSource>();
		effectSource.playOnAwake = false;
		effectSource.volume = GetVolume(false);
	}

	/// <summary>
	/// 播放一次音效。A missing clip is reported and skipped.
	/// </summary>
	public void PlaySoundEffect(string path)
	{
		AudioClip clip = Resources.Load(path, typeof(AudioClip)) as AudioClip;
		if (clip == null)
		{
			print("没有找到音效--" + path);
			return;
		}
		effectSource.PlayOneShot(clip);
	}

	/// <summary>
	/// 循环播放背景音乐。The same music already playing goes on rather than restarting, so
	/// asking for it again on each scene load does not cut it.
	/// </summary>
	public void PlayMainMuisc(string path)
	{
		if (mainPath == path && mainSource.isPlaying)
		{
			return;
		}
		AudioClip clip = Resources.Load(path, typeof(AudioClip)) as AudioClip;
		if (clip == null)
		{
			print("没有找到音乐--" + path);
			return;
		}
		mainPath = path;
		mainSource.clip = clip;
		mainSource.Play();
	}

	/// <summary>
	/// isMain true: music, false: effects. 0 to 1, 1 when nothing is saved.
	/// </summary>
	public float GetVolume(bool isMain)
	{
		return PlayerPrefs.GetFloat(isMain ? mainVolumeKey : effectVolumeKey, 1f);
	}

	/// <summary>
	/// Saves the volume and applies it to the playing source at once.
	/// </summary>
	public void SetVolume(float volume, bool isMain)
	{
		volume = Mathf.Clamp01(volume);
		PlayerPrefs.SetFloat(isMain ? mainVolumeKey : effectVolumeKey, volume);
		if (isMain)
		{
			mainSource.volume = volume;
		}
		else
		{
			effectSource.volume = volume;
		}
	}
}
