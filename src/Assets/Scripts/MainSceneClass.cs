/*
 * Stays loaded for the whole run and loads each game scene additively on top of itself, swapping
 * scenes in the frame after NextScene is called. It also owns the background music, with timed
 * fade-outs, and a pool of sound effect channels. Update steps the music fades, and it drives the
 * ad object once AdInit has run. A sound effect goes to the first channel that is not playing, and
 * an effect volume of zero or below blocks all sound effects. Debug text is written only until
 * SetRelease is called.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

//////////////////////////////////////////////////
//常駐シーン (MainSceneCamera) : シーン切り替え、BGM/SE、広告、ローディング表示
//////////////////////////////////////////////////
public class MainSceneClass : MonoBehaviour
{
	//BGM・SE
	public AudioClip[] m_bgmClip;
	public AudioClip[] m_seClip;
	public AudioSource m_bgmSource;
	public AudioSource[] m_seSource;

	//ローディング表示
	public GameObject m_loading;
	//デバッグ表示
	public Text m_debugText;

	//今のゲームシーン
	string m_sceneName = "";
	string m_nextSceneName = "";

	//BGM
	int m_bgmNo = -1;
	float m_bgmVolume = 1.0f;
	BGM_FADE m_bgmFade = BGM_FADE.BGM_FADE_NON;
	float m_fadeTime;
	float m_fadeTimer;
	int m_fadeNextNo = -1;

	//SE
	int[] m_seNo;
	int m_lastSeNo = -1;
	float m_seVolume = 1.0f;

	//広告
	AdClass m_ad = new AdClass();
	bool m_adInit = false;
	bool m_release = false;

	enum BGM_FADE
	{
		BGM_FADE_NON = 0,
		BGM_FADE_OUT_PLAY,	//フェードアウトして次の曲
		BGM_FADE_OUT_STOP,	//フェードアウトして停止
	}

	void Start()
	{
		//デザインサイズ（カメラとタッチ座標をこれに合わせる）
		CameraAwake.SetScreenSize(540, 960);
		// m_seNo runs parallel to m_seSource, with one entry per channel; -1 means no known clip
		// number.
		m_seNo = new int[m_seSource.Length];
		for (int i = 0; i < m_seNo.Length; i++)
		{
			m_seNo[i] = -1;
		}
		SetLoadingVisible(true);
		//最初のシーン
		m_sceneName = "BootScene";
		// Additive mode keeps this object and its audio sources alive beneath the loaded scene.
		SceneManager.LoadScene(m_sceneName, LoadSceneMode.Additive);
	}

	void Update()
	{
		//シーン切り替え
		if (m_nextSceneName != "")
		{
			// The swap waits for Update, so only the last name set by NextScene before it runs is
			// used; the old scene unloads asynchronously while the new one loads.
			SceneManager.UnloadSceneAsync(m_sceneName);
			m_sceneName = m_nextSceneName;
			m_nextSceneName = "";
			SceneManager.LoadScene(m_sceneName, LoadSceneMode.Additive);
		}

		//BGMフェード
		if (m_bgmFade != BGM_FADE.BGM_FADE_NON)
		{
			m_fadeTimer += Time.deltaTime;
			// rate climbs from 0 to 1 over m_fadeTime. With a 2 second fade and 0.5 seconds
			// elapsed, the volume is m_bgmVolume times 0.75, and a time of 0 or less ends the fade
			// at once.
			float rate = (m_fadeTime <= 0.0f) ? 1.0f : System.Math.Min(m_fadeTimer / m_fadeTime, 1.0f);
			m_bgmSource.volume = m_bgmVolume * (1.0f - rate);
			if (rate >= 1.0f)
			{
				if (m_bgmFade == BGM_FADE.BGM_FADE_OUT_PLAY)
				{
					m_bgmFade = BGM_FADE.BGM_FADE_NON;
					// BGMPlay clears the fade state and restores the volume to m_bgmVolume.
					BGMPlay(m_fadeNextNo);
				}
				else
				{
					m_bgmFade = BGM_FADE.BGM_FADE_NON;
					BGMStop();
				}
			}
		}

		if (m_adInit)
		{
			m_ad.Update();
		}
	}

	//****シーン****
	public void NextScene(string name)
	{
		m_nextSceneName = name;
	}
	public void SetLoadingVisible(bool visible)
	{
		if (m_loading != null)
		{
			m_loading.SetActive(visible);
		}
	}
	public void SetDebugText(string text)
	{
		if (m_debugText != null && !m_release)
		{
			m_debugText.text = text;
		}
	}

	//****BGM****
	public void BGMPlay(int no)
	{
		// The clip overload resets m_bgmNo to -1, so the number is stored after that call.
		BGMPlay(m_bgmClip[no]);
		m_bgmNo = no;
	}
	public void BGMPlay(AudioClip clip)
	{
		m_bgmFade = BGM_FADE.BGM_FADE_NON;
		m_bgmNo = -1;
		m_bgmSource.Stop();
		m_bgmSource.clip = clip;
		m_bgmSource.loop = true;
		m_bgmSource.volume = m_bgmVolume;
		m_bgmSource.Play();
	}
	public void BGMStop()
	{
		m_bgmFade = BGM_FADE.BGM_FADE_NON;
		m_bgmNo = -1;
		m_bgmSource.Stop();
	}
	public void BGMPause(bool pause)
	{
		if (pause)
		{
			m_bgmSource.Pause();
		}
		else
		{
			m_bgmSource.UnPause();
		}
	}
	public bool IsBGMPlay()
	{
		return m_bgmSource.isPlaying;
	}
	//再生中(フェード中は次)の曲番号
	public int GetBgmNo()
	{
		// During a fade to another track, this reports the track that will play next.
		if (m_bgmFade == BGM_FADE.BGM_FADE_OUT_PLAY)
		{
			return m_fadeNextNo;
		}
		return m_bgmNo;
	}
	public void SetBGMVolume(float vol)
	{
		m_bgmVolume = vol;
		// During a fade, the fade formula picks up the new m_bgmVolume each frame instead.
		if (m_bgmFade == BGM_FADE.BGM_FADE_NON)
		{
			m_bgmSource.volume = vol;
		}
	}
	//今の曲をフェードアウトして no を再生
	public void BGMFadePlay(int no, float time)
	{
		// With nothing playing there is nothing to fade, so the track starts at once.
		if (!m_bgmSource.isPlaying)
		{
			BGMPlay(no);
			return;
		}
		m_bgmFade = BGM_FADE.BGM_FADE_OUT_PLAY;
		m_fadeNextNo = no;
		m_fadeTime = time;
		m_fadeTimer = 0.0f;
	}
	public void BGMFadeStop(float time)
	{
		if (!m_bgmSource.isPlaying)
		{
			BGMStop();
			return;
		}
		m_bgmFade = BGM_FADE.BGM_FADE_OUT_STOP;
		m_fadeTime = time;
		m_fadeTimer = 0.0f;
	}

	//****SE****
	//空いているチャンネルで鳴らす (鳴らせなければ false)
	public bool SEPlay(int seNo)
	{
		return SEPlay(seNo, false);
	}
	public bool SEPlay(int seNo, bool loop)
	{
		if (seNo < 0 || seNo >= m_seClip.Length)
		{
			return false;
		}
		int ch = GetFreeChannel();
		// Returns false when every channel is busy or sound effects are off.
		if (ch < 0 || !PlayChannel(ch, m_seClip[seNo], loop))
		{
			return false;
		}
		m_seNo[ch] = seNo;
		m_lastSeNo = seNo;
		return true;
	}
	public bool SEPlay(AudioClip clip)
	{
		int ch = GetFreeChannel();
		if (ch < 0)
		{
			return false;
		}
		// A clip played by reference has no number, so the channel's record is cleared.
		m_seNo[ch] = -1;
		return PlayChannel(ch, clip, false);
	}
	//チャンネル指定
	public void SEPlay(int ch, int seNo)
	{
		if (seNo < 0 || seNo >= m_seClip.Length)
		{
			return;
		}
		// The given channel is stopped and reused even while it is playing.
		if (PlayChannel(ch, m_seClip[seNo], false))
		{
			m_seNo[ch] = seNo;
			m_lastSeNo = seNo;
		}
	}
	public void SEPlay(int ch, AudioClip clip)
	{
		m_seNo[ch] = -1;
		PlayChannel(ch, clip, false);
	}
	bool PlayChannel(int ch, AudioClip clip, bool loop)
	{
		//SE OFF の時は鳴らさない
		if (m_seVolume <= 0.0f)
		{
			return false;
		}
		AudioSource source = m_seSource[ch];
		source.Stop();
		source.clip = clip;
		source.loop = loop;
		source.volume = m_seVolume;
		source.Play();
		return true;
	}
	int GetFreeChannel()
	{
		for (int i = 0; i < m_seSource.Length; i++)
		{
			if (!m_seSource[i].isPlaying)
			{
				return i;
			}
		}
		return -1;
	}
	//チャンネルが鳴っているか
	public bool IsSePlay(int ch)
	{
		return m_seSource[ch].isPlaying;
	}
	public bool IsAllSePlay()
	{
		for (int i = 0; i < m_seSource.Length; i++)
		{
			if (m_seSource[i].isPlaying)
			{
				return true;
			}
		}
		return false;
	}
	//最後に鳴らした SE 番号
	public int GetSeNo()
	{
		return m_lastSeNo;
	}
	//ループ中の SE を止める
	public void SeAllLoopStop()
	{
		for (int i = 0; i < m_seSource.Length; i++)
		{
			// Only looping channels stop; one-shot sounds play to the end.
			if (m_seSource[i].loop)
			{
				m_seSource[i].Stop();
				m_seSource[i].loop = false;
			}
		}
	}
	public void SetSEVolume(float vol)
	{
		m_seVolume = vol;
		for (int i = 0; i < m_seSource.Length; i++)
		{
			// Channels that are already playing change volume too.
			m_seSource[i].volume = vol;
		}
	}

	//****広告****
	public void AdInit(bool free, string amazonKey, string nendMovieSpotId, string nendMovieApiKey, string nendFullSpotId, string nendFullApiKey, bool debug, bool amazonFlag,
		string googleApiId, string googleBannerId, string googleInternalId)
	{
		// Update starts driving the ad object only after this call.
		m_ad.Init(free, amazonKey, nendMovieSpotId, nendMovieApiKey, nendFullSpotId, nendFullApiKey, debug, amazonFlag, googleApiId, googleBannerId, googleInternalId);
		m_adInit = true;
	}
	//リリース版 (デバッグ表示をしない)
	public void SetRelease()
	{
		m_release = true;
		if (m_debugText != null)
		{
			m_debugText.text = "";
		}
	}
	public void BannerStart() { m_ad.BannerStart(); }
	public void TopBannerStart() { m_ad.TopBannerStart(); }
	public void BannerStop() { m_ad.BannerStop(); }
	public void StartAd() { m_ad.StartAd(); }
	public bool IsStopAd() { return m_ad.IsStopAd(); }
	public bool IsSuccessAd() { return m_ad.IsAdSuccess(); }
}
