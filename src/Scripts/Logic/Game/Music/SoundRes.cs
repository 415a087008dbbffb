/*
 * Pool of 15 non-looping AudioSources for overlapping effects, plus one dedicated source for gun
 * shots, all added to this GameObject in Start. playSound takes the first pooled source that is
 * not playing. playSound_gun always reuses its one source.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundRes : MonoBehaviour
{
	private void Start()
	{
		for (int i = 0; i < 15; i++)
		{
			AudioSource audioSource = base.gameObject.AddComponent<AudioSource>();
			audioSource.clip = null;
			audioSource.volume = 0.5f;
			audioSource.loop = false;
			this.SoundSourceList.Add(audioSource);
		}
		this.gunSoundSource = base.gameObject.AddComponent<AudioSource>();
		this.gunSoundSource.clip = null;
		this.gunSoundSource.volume = 0.5f;
		this.gunSoundSource.loop = false;
	}

	public void playSound(AudioClip ac, float volume)
	{
		// This is null when all 15 sources are busy, and the sound is then silently skipped.
		AudioSource freeSource = this.getAS_idle();
		if (freeSource != null)
		{
			freeSource.clip = ac;
			freeSource.volume = volume;
			freeSource.loop = false;
			freeSource.Play();
		}
	}

	public void playSound_gun(AudioClip ac, float volume)
	{
		// Null until Start has run, so calls made earlier play nothing.
		if (this.gunSoundSource != null)
		{
			this.gunSoundSource.clip = ac;
			this.gunSoundSource.volume = volume;
			this.gunSoundSource.loop = false;
			this.gunSoundSource.Play();
		}
	}

	private AudioSource getAS_idle()
	{
		// Linear scan from index 0, so sources near the front of the list are reused first.
		for (int i = 0; i < this.SoundSourceList.Count; i++)
		{
			AudioSource audioSource = this.SoundSourceList[i];
			if (!audioSource.isPlaying)
			{
				return audioSource;
			}
		}
		return null;
	}

	private List<AudioSource> SoundSourceList = new List<AudioSource>();

	private AudioSource gunSoundSource;
}
