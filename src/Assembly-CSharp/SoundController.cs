/*
 * Holds the game's audio clips and three audio sources: one for music, one for one-shot effects
 * and one for a looping effect. Other scripts reach it through the static SharedController
 * accessor. Music and sound on/off choices are written to PlayerPrefs, and IsSoundOn and IsMusicOn
 * read them back with a default of on.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class SoundController : MonoBehaviour {

	const string PREFS_IS_SOUND_ON = "IS_SOUND_ON";
	const string PREFS_IS_MUSIC_ON = "IS_MUSIC_ON";

	[Header("Music")]
	public AudioClip MainMenuBgMusic;
	public AudioClip WashingBgMusic;
	public AudioClip MakeupBgMusic;
	public AudioClip DressingBgMusic;
	[Header("UI Sounds")]
	public AudioClip ButtonSound;
	public AudioClip CaptureSound;
	[Header("Game Sounds")]
	[Space(5),Header("Bathing Game")]
	public AudioClip DrippingDropSound;
	public AudioClip ScrubbingSound;
	[Space(5),Header("Dressing Game")]
	public AudioClip CreamRubbingSound;
	public AudioClip PimpleRemoveSound;
	public AudioClip TowelRubSound;
	public AudioClip AppearSound;
	[Space(5),Header("Makeup Game")]
	public AudioClip RubRubSound;
	public AudioClip SprinkleSound;
	public AudioClip ShimmerSound;
	public AudioClip WhooshSound;
	[Header ("Character Dialogues")]
	public AudioClip WelcomToPrincessMakeover;
	public AudioClip WhichCharacterDoYouLike;

	public AudioClip DoMyLipsOkay;
	public AudioClip IWantToWearNiceShoes;
	public AudioClip BeautifulBags;
	public AudioClip ILikeToWearAMask;
	public AudioClip ChooseADress;
	public AudioClip ColorOfMyEyes;
	public AudioClip HowMyHairLooking;
	public AudioClip IWantToWearACrown;
	public AudioClip MyJewlery;
	public AudioClip ThankYouImReady;
	[Header("Feedback Sounds")]
	public AudioClip [] FeedbackSounds;

	public AudioSource musicAudioSource;
	public AudioSource soundAudioSourceLoop;
	public AudioSource soundAudioSource;

	static SoundController sharedController;

	// Use this for initialization
	void Awake () {
		// Each Awake overwrites the static reference, so the last instance to wake is the one
		// returned, and before any Awake it is null.
		sharedController = this;
	}


	public void StopSound()
	{
		musicAudioSource.Stop ();
	}

	public static SoundController SharedController()
	{
		return sharedController;
	}

	public void PlayButtonSound()
	{
		PlayFX (ButtonSound);
	}

	public void PlayFX(AudioClip clip)
	{
		if (soundAudioSource == null)
		{
			return;
		}

		soundAudioSource.PlayOneShot (clip);
	}

	public void PlayFeedBackFX(float volumeScale = 1)
	{
		if (soundAudioSource == null)
		{
			return;
		}
		
		// With int arguments Random.Range excludes the upper bound, so any index from 0 to
		// Length-1 can be picked, and an empty array makes the indexing throw.
		soundAudioSource.PlayOneShot (FeedbackSounds [Random.Range(0,FeedbackSounds.Length)],volumeScale);
	}

	public void PlayFXLoop(AudioClip clip, float delay = 0)
	{
		if (!soundAudioSourceLoop)
		{
			return;
		}

		// A clip that is already looping is not replaced, and the call is ignored until the source
		// stops.
		if (soundAudioSourceLoop.isPlaying)
		{
			print("Audio Source looper is already playing.");
			return;
		}

		soundAudioSourceLoop.clip = clip;
		if (delay <= 0)
		{
			soundAudioSourceLoop.Play();
		}
		else
		{
			soundAudioSourceLoop.PlayDelayed(delay);
		}
	}
	
	public void PlayBackgroundMusic(AudioClip clip)
	{
		if (!musicAudioSource)
		{
			return;
		}

		// Asking for the clip already assigned leaves playback running instead of restarting it.
		if (musicAudioSource.clip == clip)
			return;
		musicAudioSource.Stop ();
		musicAudioSource.clip = clip;
		musicAudioSource.Play ();
	}

	void toggleMusic(bool isEnabled)
	{
		musicAudioSource.mute = !isEnabled;
		// The choice is stored as 1 or 0 to match the ==1 test in IsMusicOn.
		PlayerPrefs.SetInt(PREFS_IS_MUSIC_ON,isEnabled?1:0);
	}

	void toggleSound(bool isEnabled)
	{
		soundAudioSource.mute = !isEnabled;
		soundAudioSourceLoop.mute = !isEnabled;
		PlayerPrefs.SetInt(PREFS_IS_SOUND_ON,isEnabled?1:0);
	}

	public void OnClickedMusicButton(bool isOn)
	{
		toggleMusic(isOn);
	}

	public void OnClickedSoundButton(bool isOn)
	{
		toggleSound(isOn);
	}

	public static bool IsSoundOn()
	{
		return PlayerPrefs.GetInt(PREFS_IS_SOUND_ON,1)==1?true:false;
	}

	public static bool IsMusicOn()
	{
		return PlayerPrefs.GetInt(PREFS_IS_MUSIC_ON,1)==1?true:false;
	}

	IEnumerator CrossFade(AudioSource a1, AudioSource a2, float duration) 
	{
		float v0 = a1.volume;
		
		a2.Play();
		
		// linear interpolation between the two sound volumes
		var t = 0.0f;
		while (t < 1.0f) {
			// For example, with duration 2 and frames of 0.1 seconds, t grows by 0.05 per frame,
			// so over about 20 frames a1 fades from v0 to 0 while a2 rises to v0.
			t = Mathf.Clamp01 (t + Time.deltaTime / duration);
			a1.volume = (1.0f - t)*v0;
			a2.volume = t * v0;
			yield return null;
		}
	}
}
