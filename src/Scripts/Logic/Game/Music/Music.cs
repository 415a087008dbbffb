/*
 * Central audio player with one looping background track on MusicSource and one-shot effects
 * routed through the SoundRes pool in ss. Awake stores the component in a static so other code
 * reaches it through Instance(), which returns null before any Awake has run. Each play method
 * maps an integer id or a SoundName to one of the inspector-assigned clips. GameData.yinyue gates
 * music and GameData.yinxiao gates effects; a value of 0 turns that channel off.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Music : MonoBehaviour
{
	public void Awake()
	{
		Music.instance = this;
	}

	private void Start()
	{
		// Volume is reset to full on every Start, overriding the inspector value, and every effect
		// below reuses this same volume.
		this.musicVolume = 1f;
		// Start only prepares clip, volume and loop; nothing plays until playMusic is called.
		this.MusicSource.clip = this.starMusic;
		this.MusicSource.volume = this.musicVolume;
		this.MusicSource.loop = true;
	}

	public static Music Instance()
	{
		return Music.instance;
	}

	public void playMusic(int id)
	{
		// With music off the call returns before musicID is stored, so musicID keeps the last id
		// requested while music was on.
		if (GameData.yinyue == 0)
		{
			return;
		}
		Music.musicID = id;
		this.MusicSource.Stop();
		// An id outside 0 to 8 leaves the previous clip assigned, so that clip is stopped and
		// restarted from the beginning.
		switch (id)
		{
		case 0:
			this.MusicSource.clip = this.starMusic;
			break;
		case 1:
			this.MusicSource.clip = this.lobbyMusic;
			break;
		case 2:
			this.MusicSource.clip = this.zhang1Music;
			break;
		case 3:
			this.MusicSource.clip = this.zhang2Music;
			break;
		case 4:
			this.MusicSource.clip = this.zhang3Music;
			break;
		case 5:
			this.MusicSource.clip = this.zhang4Music;
			break;
		case 6:
			this.MusicSource.clip = this.boss1;
			break;
		case 7:
			this.MusicSource.clip = this.boss2;
			break;
		case 8:
			this.MusicSource.clip = this.boss3;
			break;
		}
		this.MusicSource.volume = this.musicVolume;
		this.MusicSource.loop = true;
		this.MusicSource.Play();
	}

	public void PauseMusic()
	{
		// While music is off this does nothing.
		if (GameData.yinyue == 0)
		{
			return;
		}
		this.MusicSource.Pause();
	}

	public void playSound(int id)
	{
		if (GameData.yinxiao == 0)
		{
			return;
		}
		// Ids 0 to 11 map to interface and feedback clips; any other id plays nothing.
		switch (id)
		{
		case 0:
			// SoundRes hands out a free pooled source, so when all of them are busy this sound is
			// dropped.
			this.ss.playSound(this.UIButton, this.musicVolume);
			break;
		case 1:
			this.ss.playSound(this.Reward, this.musicVolume);
			break;
		case 2:
			this.ss.playSound(this.LevelUp, this.musicVolume);
			break;
		case 3:
			this.ss.playSound(this.Lottary, this.musicVolume);
			break;
		case 4:
			this.ss.playSound(this.LottaryWin, this.musicVolume);
			break;
		case 5:
			this.ss.playSound(this.Switch, this.musicVolume);
			break;
		case 6:
			this.ss.playSound(this.StartBattle, this.musicVolume);
			break;
		case 7:
			this.ss.playSound(this.Victory, this.musicVolume);
			break;
		case 8:
			this.ss.playSound(this.Fail, this.musicVolume);
			break;
		case 9:
			this.ss.playSound(this.Rank, this.musicVolume);
			break;
		case 10:
			this.ss.playSound(this.Purchase, this.musicVolume);
			break;
		case 11:
			this.ss.playSound(this.Turnover, this.musicVolume);
			break;
		}
	}

	public void playGunIDSound(int gunID)
	{
		if (GameData.yinxiao == 0)
		{
			return;
		}
		// Gun sounds share the single gun source in SoundRes, so a new shot cuts off the previous
		// one instead of overlapping. Ids 3 and 5 both map to Gun_Main14.
		switch (gunID)
		{
		case 0:
			this.ss.playSound_gun(this.Gun_Main, this.musicVolume);
			break;
		case 1:
			this.ss.playSound_gun(this.Gun_Main10, this.musicVolume);
			break;
		case 2:
			this.ss.playSound_gun(this.Gun_Main9, this.musicVolume);
			break;
		case 3:
			this.ss.playSound_gun(this.Gun_Main14, this.musicVolume);
			break;
		case 4:
			this.ss.playSound_gun(this.Gun_Main13, this.musicVolume);
			break;
		case 5:
			this.ss.playSound_gun(this.Gun_Main14, this.musicVolume);
			break;
		case 6:
			this.ss.playSound_gun(this.Gun_Main16, this.musicVolume);
			break;
		}
	}

	public void playKnifeSound()
	{
		if (GameData.yinxiao == 0)
		{
			return;
		}
		this.ss.playSound(this.Melee, this.musicVolume);
	}

	public void playOtherSound(SoundName name)
	{
		if (GameData.yinxiao == 0)
		{
			return;
		}
		// SoundName values without a case here produce no sound.
		switch (name)
		{
		case SoundName.Revive:
			this.ss.playSound(this.Revive, this.musicVolume);
			break;
		case SoundName.Grenade:
			this.ss.playSound(this.Grenade, this.musicVolume);
			break;
		case SoundName.Bombard:
			this.ss.playSound(this.Bombard, this.musicVolume);
			break;
		case SoundName.Heal:
			this.ss.playSound(this.Heal, this.musicVolume);
			break;
		case SoundName.Pickup:
			this.ss.playSound(this.Pickup, this.musicVolume);
			break;
		case SoundName.Explosion:
			this.ss.playSound(this.Explosion, this.musicVolume);
			break;
		case SoundName.Thorn:
			this.ss.playSound(this.Thorn, this.musicVolume);
			break;
		case SoundName.Smash:
			this.ss.playSound(this.Smash, this.musicVolume);
			break;
		case SoundName.Jump:
			this.ss.playSound(this.Jump, this.musicVolume);
			break;
		case SoundName.Reload:
			this.ss.playSound(this.Reload, this.musicVolume);
			break;
		case SoundName.touch_lc:
			this.ss.playSound(this.touch_lc, this.musicVolume);
			break;
		case SoundName.touch_yh:
			this.ss.playSound(this.touch_yh, this.musicVolume);
			break;
		case SoundName.touch_zl:
			this.ss.playSound(this.touch_zl, this.musicVolume);
			break;
		}
	}

	/// <summary>
	/// Set by the most recent Awake, so a second Music component replaces the first as the shared
	/// instance.
	/// </summary>
	private static Music instance;

	/// <summary>
	/// Static, so it can be read without a reference to the Music component.
	/// </summary>
	public static int musicID;

	public AudioClip starMusic;

	public AudioClip lobbyMusic;

	public AudioClip zhang1Music;

	public AudioClip zhang2Music;

	public AudioClip zhang3Music;

	public AudioClip zhang4Music;

	public AudioClip boss1;

	public AudioClip boss2;

	public AudioClip boss3;

	public AudioClip UIButton;

	public AudioClip Reward;

	public AudioClip LevelUp;

	public AudioClip Lottary;

	public AudioClip LottaryWin;

	public AudioClip Switch;

	public AudioClip StartBattle;

	public AudioClip Victory;

	public AudioClip Fail;

	public AudioClip Rank;

	public AudioClip Purchase;

	public AudioClip Turnover;

	public AudioClip Melee;

	public AudioClip Gun_Pistol;

	public AudioClip Gun_Main;

	public AudioClip Gun_Main9;

	public AudioClip Gun_Main10;

	public AudioClip Gun_Main13;

	public AudioClip Gun_Main14;

	public AudioClip Gun_Main16;

	public AudioClip Reload;

	public AudioClip Jump;

	public AudioClip Smash;

	public AudioClip Thorn;

	public AudioClip Explosion;

	public AudioClip Pickup;

	public AudioClip Heal;

	public AudioClip Bombard;

	public AudioClip Grenade;

	public AudioClip Revive;

	public AudioClip boss1_skill1;

	public AudioClip boss1_skill2;

	public AudioClip boss1_skill3_Fall;

	public AudioClip boss1_skill3_Jump;

	public AudioClip boss2_skill1;

	public AudioClip boss2_skill2;

	public AudioClip boss2_skill3;

	public AudioClip boss2_skill4;

	public AudioClip boss3_skill1;

	public AudioClip boss3_skill2;

	public AudioClip boss3_skill3;

	public AudioClip boss3_skill4;

	public AudioClip boss4_skill1;

	public AudioClip boss4_skill2;

	public AudioClip boss4_skill3;

	public AudioClip boss4_skill4_hit;

	public AudioClip boss4_skill4_start;

	public AudioClip boss4_skill5;

	public AudioClip touch_zl;

	public AudioClip touch_lc;

	public AudioClip touch_yh;

	public List<AudioSource> bossSourec;

	public AudioSource MusicSource;

	public SoundRes ss;

	/// <summary>
	/// The Range attribute only bounds the inspector slider; Start overwrites the value with 1.
	/// </summary>
	[Range(0f, 1f)]
	public float musicVolume;
}
