/*
 * Drives the music AudioSource and stores the chosen volumes in ApplicationController.
 * MusicFadeout starts a linear fade that Update runs down to zero before stopping the source;
 * setting or muting the volume cancels it.
 */
using UnityEngine;

public class AudioController : MonoBehaviour {

	public AudioSource m_MusicAudioSource;	// BGM
	public float m_FadeoutTime = 1.0f;		// フェードアウト時間

	private bool onFadeout;
	private float fadeoutVolume;

	void Update () {
		// BGM フェードアウト
		if (onFadeout) {
			// Falls by the starting volume once per m_FadeoutTime: from 0.8 with 1 s, that is 0.8
			// per second.
			float volume = m_MusicAudioSource.volume - fadeoutVolume * Time.deltaTime / m_FadeoutTime;
			if (volume <= 0) {
				volume = 0;
				onFadeout = false;
				m_MusicAudioSource.Stop ();
			}
			m_MusicAudioSource.volume = volume;
		}
	}

	// 音楽の音量 (設定・ポーズのスライダー、ゲーム開始時)
	public void SetMusicVolumeValue (float _volume) {
		onFadeout = false;
		ApplicationController.musicVolume = _volume;
		m_MusicAudioSource.volume = _volume;
	}

	// 効果音の音量 (設定・ポーズのスライダー)
	public void SetEffectVolumeValue (float _volume) {
		ApplicationController.effectVolume = _volume;
	}

	// 広告中は音楽を消す
	public void MuteMusicVolume () {
		onFadeout = false;
		m_MusicAudioSource.volume = 0;
	}

	// 結果表示で音楽をフェードアウト
	public void MusicFadeout () {
		fadeoutVolume = m_MusicAudioSource.volume;
		// A silent source starts no fade.
		onFadeout = fadeoutVolume > 0;
	}
}
