/*
 * Plays background music and one-shot sound effects through a single scene instance that Awake
 * registers for the static accessors. LateUpdate advances the music state each frame. It counts
 * down the auto-play delay and shapes volume through the timed dim and the fade in or out. It also
 * eases the shared pitch and low-pass cutoff toward their targets, and switches to fight music
 * when its countdown ends. Pitch set through the static SetPitch methods affects the music and
 * every effect created afterwards. The music on/off setting lives in PlayerPrefs, so it persists
 * and is read fresh on every check.
 */
using UnityEngine;

public class Sound : MonoBehaviour
{
	private static bool musicEnabled = true;

	// static accessor
	public static Sound GetInstance()
	{
		return instance;
	}

	/// <summary>
	/// The getter reads PlayerPrefs (default on) rather than musicEnabled. The setter writes both
	/// and starts or stops the current music at once.
	/// </summary>
	public static bool MusicEnabled
	{
		get
		{
			return PlayerPrefs.GetInt("Options_MusicEnabled", 1) > 0;
		}
		set
		{
			musicEnabled = value;
			PlayerPrefs.SetInt("Options_MusicEnabled", value ? 1 : 0);
			if(GetInstance() != null)
			{
				if(musicEnabled && !GetInstance().music.isPlaying)
				{
					GetInstance().PlayMusic();
				}
				else if(!musicEnabled)
				{
					GetInstance().music.Stop();
				}
			}
		}
	}
	
	public bool playAutomatically = false;
	public float playDelay = 0;
	
	public AudioClip happyMusic;
	public AudioClip fightingMusic;
	public AudioClip epicMusic;
	public AudioClip shockAndHorrorClip;
	
	public float volumeMusic = 0.2f;
	
	protected static Sound instance;

	protected float dimDuration = 1; 
	
	protected AudioSource music;
	protected AudioSource musicOther;
	/// <summary>
	/// fading, musicDimTime and hasPlayedEffectSound are static and shared across instances; Awake
	/// resets the first two.
	/// </summary>
	protected static bool fading;
	protected static float musicDimTime = 0;
	protected static bool hasPlayedEffectSound;
	
	protected float fightMusicStartCounter = 0;
	
	// new
	public AudioLowPassFilter audioLowPass;
	/// <summary>
	/// Target cutoff for the low-pass sweep in LateUpdate; RunPitch derives it from currentPitch.
	/// </summary>
	protected float lowPassFreq = 5000;
	protected bool lowPassFading;

	protected bool shiftingPitch;

	protected float desiredPitch = 1;
	/// <summary>
	/// The pitch currently applied; RunPitch moves it toward desiredPitch at 0.5 per second.
	/// </summary>
	protected float currentPitch = 1;

	/// <summary>
	/// Seconds until the pitch target is sent back to 1.
	/// </summary>
	protected float pitchShiftDuration;
 	 	
	// initialization
	void Awake()
	{
		instance = this;
		
		// init containers
		musicDimTime = 0;
		fading = false;
			
		// Two looping sources are created, and the music methods here play through music.
		music = gameObject.AddComponent<AudioSource>();
		
		music.rolloffMode = AudioRolloffMode.Linear;
		music.maxDistance = 350;

		// configure music
		music.loop = true;
		music.volume = volumeMusic;
		music.playOnAwake = false;
		music.Stop();
		
		musicOther = gameObject.AddComponent<AudioSource>();
		
		musicOther.rolloffMode = AudioRolloffMode.Linear;
		musicOther.maxDistance = 350;

		// configure music
		musicOther.loop = true;
		musicOther.volume = volumeMusic;
		musicOther.playOnAwake = false;
		musicOther.Stop();
	}

	// plays just the music
	protected void PlayMusic()
	{
		if(Sound.MusicEnabled)
		{
			music.clip = happyMusic;
			music.Play();
		}
	}
	
	// initial play after configuration
	void Start()
	{
		// auto play after delay
		if(playDelay <= 0 && playAutomatically && MusicEnabled)
			PlayMusic();
		
		if(audioLowPass != null)
		{
			audioLowPass.enabled = false;
		}
	}
	
	// progress state
	void LateUpdate()
	{
		// count delay
		if(playDelay > 0 && playAutomatically && Sound.MusicEnabled)
		{
			// part non hit stop effected
			playDelay -= Mathf.Clamp(Time.deltaTime, 0, 0.0334f);
			
			// time to jump?
			if(playDelay <= 0)
				PlayMusic();
		}
		
		// F12 toggles the music source directly, without checking MusicEnabled.
		if(Input.GetKeyDown(KeyCode.F12))
		{
			if(music.isPlaying)
			{
				music.Stop();
			}
			else
			{
				music.Play();
			}
		}
		
		// progress fade value
		if(musicDimTime > 0)
		{
			musicDimTime -= Time.deltaTime;

			// dim music
			if(musicDimTime > 0)
			{
				// dim is the remaining fraction of the dim, from 1 down to 0. Above 0.5 the factor
				// is (dim-0.75)*2, and below it 1-3*dim, both clamped. With Dimmusic(6), volume
				// falls from half to silence in the first 1.5 s, stays silent until 4 s, then
				// returns to full over the last 2 s.
				float dim = musicDimTime / dimDuration;
				
				if(dim < 0.5f)
				{
					dim = Mathf.Clamp01(1 - (dim * 3.0f));
					

				}else
				{
					dim = Mathf.Clamp01(((dim - 0.75f) * 2.0f));
				}
				
				// Lerp eases the volume toward the target rather than setting it.
				music.volume = Mathf.Lerp(music.volume, dim * volumeMusic, Time.deltaTime * 20);
				
			}else
			{
				// On the frame the dim ends, volume snaps back to volumeMusic.
				music.volume = volumeMusic;
			}
		}
		
		// Fading works per frame, not per second. Each frame removes 0.0333 to 0.045, because at
		// 60 fps deltaTime*0.5 is below the floor, so volume 0.2 is gone in about six frames.
		if (volumeMusic > 0.01f)
		{
			// fade out music
			if (fading)
			{
				music.volume = music.volume -  Mathf.Clamp(Time.deltaTime * 0.5f, 0.0333f, 0.045f);
				if(music.volume <= 0.01f)
					music.Stop();
			}
			
			// fade in music, unless a dim is in progress
			else if(musicDimTime <= 0 && music.volume < volumeMusic)
				music.volume = Mathf.Clamp(music.volume + Mathf.Clamp(Time.deltaTime, 0.0333f, 0.045f), 0, volumeMusic);
		}
		
		RunPitch();
		
		// Speeds are divided by timeScale so the sweep keeps its real-time pace in slow motion,
		// and the timeScale check avoids dividing by zero. A falling cutoff moves faster (12) than
		// a rising one (5).
		if(lowPassFading && Time.timeScale > 0 && audioLowPass != null)
		{
			if(lowPassFreq > audioLowPass.cutoffFrequency)
			{
				audioLowPass.cutoffFrequency = Mathf.Lerp(audioLowPass.cutoffFrequency, lowPassFreq, Time.deltaTime * 5/Time.timeScale);
			}else
			{
				audioLowPass.cutoffFrequency = Mathf.Lerp(audioLowPass.cutoffFrequency, lowPassFreq, Time.deltaTime * 12/Time.timeScale);
			}
			
			// Finished
			if(Mathf.Abs(audioLowPass.cutoffFrequency - lowPassFreq) < 20)
			{
				audioLowPass.cutoffFrequency = lowPassFreq;
				lowPassFading = false;
				
				// A high target means normal pitch, so the filter is switched off.
				if(lowPassFreq > 3000)
				{
					audioLowPass.enabled = false;
				}
			}
				
		}
		
		if(fightMusicStartCounter > 0)
		{
			fightMusicStartCounter -= Time.deltaTime;
			
			if(fightMusicStartCounter <= 0)
			{
				music.clip = fightingMusic;
				// Each time this fires, volumeMusic is cut to 40%, so repeated fight starts take
				// 0.2 to 0.08 and then 0.032.
				volumeMusic *= 0.4f;
				if(MusicEnabled)
					music.Play();
				Debug.Log (" PLAPLYPL PMusic Volumme " +  music.volume);
			}
		}
		
		// Cleared every frame; the effect methods skip playing while it is set.
		hasPlayedEffectSound = false;
	}
	
	public void FadeToFightMusic()
	{
	
		// The sequence is a 6 s dim, the sting now, and fight music 3 s later while the dim still
		// holds the music silent. The pitch drops to 0.5 for 2 s before easing back.
		Dimmusic(6);
		PlaySoundEffectAt(shockAndHorrorClip, 0.4f, transform.position);
		 fightMusicStartCounter = 3;
		
		Sound.SetPitchSudden(0.5f, 2);
	}
	
	// Dont use this!
	public void PlayFightMusic()
	{ 
		if(MusicEnabled)
		{
			music.clip = fightingMusic;
			music.loop = true;
			music.volume = volumeMusic;
			music.Play();
		}
	}
	
	// Dont use this!
	public void PlayMainMusic()
	{ 
		if(MusicEnabled)
		{
			music.clip = happyMusic;
			music.loop = true;
			music.volume = volumeMusic;
			music.Play();
		}
	}
	
	public void PlayShockAndHorrorSting()
	{
		music.Stop();
		music.clip = shockAndHorrorClip;
		// The sting ignores MusicEnabled and volumeMusic, and does not loop.
		music.volume = 0.45f;
		music.loop = false;
		music.Play();
	}		
	
	
	// play music
	public void FadeInMusic()
	{
		if(volumeMusic > 0.01f)
		{	
			music.clip = happyMusic;
			// Starting at 0.01 lets LateUpdate's fade-in raise the volume toward volumeMusic,
			// which is capped at 0.25.
			music.volume = 0.01f;
			if(MusicEnabled)
				music.Play();
			volumeMusic = Mathf.Clamp(volumeMusic, 0, 0.25f);
			fading = false;
		}
	}
	
	// play music
	public void FadeInMusic(float musicVolumeM)
	{
		if(volumeMusic > 0.01f)
		{
			music.clip = happyMusic;
			music.volume = 0.01f;
			if(MusicEnabled)
				music.Play();
			
			// Scales volumeMusic and its 0.25 cap by the factor: 0.2 with a factor of 0.5 gives
			// 0.1.
			volumeMusic = Mathf.Clamp(volumeMusic * musicVolumeM, 0, 0.25f * musicVolumeM);
			fading = false;
		}
	}
	
	// fade music
	public void FadeMusic()
	{
		fading = true;
	}
	
	public void PlaySoundEffectAt(AudioClip[] clips, float v, Vector3 pos)
	{
		if(clips.Length == 0) return;
		// The integer Range excludes its maximum, so any index can be chosen; an empty array plays
		// nothing.
		PlaySoundEffectAt(clips[Random.Range(0, clips.Length)], v, pos);
	}

	public void PlaySoundEffectAt(AudioClip[] clips, float v, Vector3 pos, float pitch)
	{
		if(clips.Length == 0) return;
		PlaySoundEffectAt(clips[Random.Range(0, clips.Length)], v, pos, pitch);
	}

	public void PlaySoundEffectAt(AudioClip[] clips, float v, Vector3 pos, float pitch, bool bypassReverb)
	{
		if(clips.Length == 0) return;
		PlaySoundEffectAt(clips[Random.Range(0, clips.Length)], v, pos, pitch, bypassReverb);
	}
	
	public void PlaySoundEffectAt(AudioClip[] clips, float v, Vector3 pos, float pitch, bool bypassReverb, float delay)
	{
		if(clips.Length == 0) return;
		PlaySoundEffectAt(clips[Random.Range(0, clips.Length)], v, pos, pitch, bypassReverb, delay);
	}
	
	public void PlaySoundEffectAt(AudioClip clip, float v, Vector3 pos)
	{
		PlaySoundEffectAt(clip, v, pos, 1);
	}
	
	public void PlaySoundEffectAt(AudioClip clip, float v, Vector3 pos, float pitch)
	{
		// This overload bypasses reverb zones.
		PlaySoundEffectAt(clip, v, pos, pitch, true);
	}
	
	public void PlaySoundEffectAt(AudioClip clip, float v, Vector3 pos, float pitch, bool bypassReverb, float delay)
	{
		// exit case
		if(clip == null || hasPlayedEffectSound) return;
		
		// play sound
		PlayAudioClip(clip, pos, v, pitch, bypassReverb, delay);
	}
		
	public void PlaySoundEffectAt(AudioClip clip, float v, Vector3 pos, float pitch, bool bypassReverb)
	{
		// exit case
		if(clip == null || hasPlayedEffectSound) return;
		
		// play sound
		PlayAudioClip(clip, pos, v, pitch, bypassReverb, 0);
	}
	
	public AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume)
	{
		return PlayAudioClip (clip, position, volume, 1.0f, true, 0);
	}

	public AudioSource PlayAudioClip (AudioClip clip, Vector3 position, float volume, float pitch, bool bypassReverb, float delay = 0)
	{
		// new object tom play clip one time
		GameObject obj = new GameObject("One shot audio");
		
		// set position??
		obj.transform.position = position;
		
		// add audio source to it
		AudioSource source = obj.AddComponent<AudioSource>();
		
		// configure source
		source.clip = clip;
		source.volume = volume;
		// The global pitch from RunPitch scales each effect when it is created; later pitch
		// changes do not reach it.
		source.pitch = pitch * currentPitch;
		
		// With delay 1, a 2 s clip at source pitch 0.5 lives 1 + 2/0.5 = 5 s before its object is
		// destroyed.
		if(delay > 0)
		{
			source.Stop();
			source.playOnAwake = false;
			source.PlayDelayed(delay);
		}else
		source.Play();

		source.rolloffMode = AudioRolloffMode.Linear;
		source.maxDistance = 786;
		source.minDistance = 128;
		source.dopplerLevel = 0.1f;
		source.bypassReverbZones = bypassReverb;
		
		// remove after the delay and the clip, played at its pitch, have ended
		Destroy(obj, delay + clip.length / source.pitch);
		
		return source;
		
	}

	public void Dimmusic(float p)
	{
		musicDimTime = p;
		// musicDimTime counts down in LateUpdate, while dimDuration keeps the total so the
		// remaining fraction can be computed.
		dimDuration = p;
		
	}
	
	public static void SetPitch(float p, float duration)
	{
		instance.desiredPitch = p;
		instance. shiftingPitch = true;
		instance.pitchShiftDuration = duration;
	}
	
	public static void SetPitchSudden(float p, float duration)
	{
		// Unlike SetPitch, the drop applies at once and the cutoff jumps to 1000 Hz. audioLowPass
		// must be assigned and an instance must exist.
		instance.currentPitch = p;
		
		instance.audioLowPass.cutoffFrequency = 1000;
		
		instance.desiredPitch = p;
		instance. shiftingPitch = true;
		instance.pitchShiftDuration = duration;
	}
	
	public static void SetPitch(float p)
	{
		instance.desiredPitch = p;
		instance. shiftingPitch = true;
	}
	
	protected void RunPitch()
	{
		if(pitchShiftDuration > 0)
		{
			pitchShiftDuration -= Time.deltaTime;
			if(pitchShiftDuration <= 0)
			{
				// When the timed shift ends, the target returns to 1 with no new duration.
				SetPitch(1);
			}
		}
		
		if(shiftingPitch) 
		{
			
			
		
			if(currentPitch < desiredPitch)
			{
				currentPitch += Time.deltaTime * 0.5f;
				if(currentPitch >= desiredPitch)
				{
					shiftingPitch = false;
					currentPitch = desiredPitch;
				}
			}
			
			if(currentPitch > desiredPitch)
			{
				currentPitch -= Time.deltaTime * 0.5f;
				if(currentPitch <= desiredPitch)
				{
					shiftingPitch = false;
					currentPitch = desiredPitch;
				}
			}
			
			
			// Cutoff follows pitch to the fifth power: pitch 0.5 gives 10000 × 0.03125 = 312.5 Hz,
			// and pitch 1 or above gives 10000.
			if(currentPitch >= 1)
			{
				instance.audioLowPass.enabled = true;
				instance.lowPassFreq = 10000;
				instance.lowPassFading = true;
			}else
			if(currentPitch < 1)
			{
				instance.audioLowPass.enabled = true;
				instance.lowPassFreq = 10000 * currentPitch * currentPitch * currentPitch * currentPitch* currentPitch;
				instance.lowPassFading = true;
			}
			
			// Music moves only half as far as the pitch, so 0.5 becomes 0.75.
			instance.music.pitch = (1 + currentPitch)/2;
			
		}
	}
}
