/*
 * Drives the main menu. Awake snaps every decoration to a start pose, and Start sets the music and
 * sound toggles from the saved settings. Show starts the menu music, activates the object and
 * launches endless yoyo tweens that swing each element between its start pose and a target. The
 * tap handlers play a click sound and a shake tween, then leave for character selection, show ads,
 * open a store page, share, or pass toggle states to SoundController.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class MainMenuScene : MonoBehaviour {

	public Image panel;
	public Image logo;
	public Image playButton;
	public Image moreFunButton;
	public Image rateUsButton;
	public Image soundButton;
	public Image musicButton;
	public Image shareButton;

	void Awake ()
	{
		// Runs before any tween starts, so each yoyo tween in ShowAnimations oscillates between
		// these values and its target.
		ResetAnimations ();
	}

	void Start ()
	{
		musicButton.GetComponent <Toggle> ().isOn = SoundController.IsMusicOn ();
		soundButton.GetComponent <Toggle> ().isOn = SoundController.IsSoundOn ();
	}

	void OnEnable ()
	{
		SoundController soundController = SoundController.SharedController ();
		// Show plays the same track too, so the music plays both when the menu is re-enabled and
		// when it is shown.
		soundController.PlayBackgroundMusic (soundController.MainMenuBgMusic);
	}

	void ShowAnimations ()
	{
		// ResetAnimations turned the panel black. Fading its alpha to 0 over 0.5 s reveals the
		// menu, and then the welcome clip plays and the panel is destroyed.
		panel.DOFade (0, 0.5f).SetEase (Ease.Linear).OnComplete (()=> {
			SoundController.SharedController ().PlayFX (SoundController.SharedController ().WelcomToPrincessMakeover);
			Destroy (panel.gameObject);
		});
		// Example: the logo starts at -20 degrees, swings to +10 over 3 s, then swings back,
		// forever, because a loop count of -1 never ends.
		logo.transform.DOLocalRotate (new Vector3 (0, 0, 10), 3).SetEase (Ease.InOutSine).SetLoops (-1, LoopType.Yoyo);
		playButton.GetComponent <RectTransform> ().DOScale (1.2f, 1).SetEase (Ease.InOutBack).SetLoops (-1, LoopType.Yoyo);
		moreFunButton.GetComponent <RectTransform> ().DOLocalRotate (new Vector3 (0, 0, 20), 2).SetEase (Ease.InOutSine).SetLoops (-1, LoopType.Yoyo);
		rateUsButton.GetComponent <RectTransform> ().DOLocalRotate (new Vector3 (0, 0, 20), 2).SetEase (Ease.InOutSine).SetLoops (-1, LoopType.Yoyo);
		soundButton.GetComponent <RectTransform> ().DOLocalRotate (new Vector3 (0, 0, 10), 1.5f).SetEase (Ease.InOutSine).SetLoops (-1, LoopType.Yoyo);
		musicButton.GetComponent <RectTransform> ().DOLocalRotate (new Vector3 (0, 0, 10), 1.5f).SetEase (Ease.InOutSine).SetLoops (-1, LoopType.Yoyo);
		shareButton.GetComponent <RectTransform> ().DOLocalRotate (new Vector3 (0, 0, 10), 1.5f).SetEase (Ease.InOutSine).SetLoops (-1, LoopType.Yoyo);
	}

	void ResetAnimations ()
	{
		panel.color = Color.black;
		logo.transform.localRotation = Quaternion.Euler (0, 0, -20);
		playButton.GetComponent <RectTransform> ().localScale = Vector3.one;
		moreFunButton.GetComponent <RectTransform> ().localRotation = Quaternion.Euler (0, 0, -20);
		rateUsButton.GetComponent <RectTransform> ().localRotation = Quaternion.Euler (0, 0, -20);
		soundButton.GetComponent <RectTransform> ().localRotation = Quaternion.Euler (0, 0, -10);
		musicButton.GetComponent <RectTransform> ().localRotation = Quaternion.Euler (0, 0, -10);
		shareButton.GetComponent <RectTransform> ().localRotation = Quaternion.Euler (0, 0, -10);
	}

	public void OnClickPlay (RectTransform rt)
	{
		SoundController.SharedController ().PlayButtonSound ();
		// Removing the Button stops further taps from starting another scene change during the 0.5
		// s shake.
		Destroy (rt.GetComponent<Button> ());
		rt.DOShakeScale (0.5f, 0.1f, 10, 90).OnComplete (() => {
			// The menu is destroyed only after the shake finishes. Then the character selection
			// scene is created and shown.
			GameController.SharedInstance ().DestroyMe (this.gameObject);
			GameController.SharedInstance ().InstantiateCharacterSelectionScene ().Show ();
		});
	}

	public void Show ()
	{
		SoundController soundController = SoundController.SharedController ();
		soundController.PlayBackgroundMusic (soundController.MainMenuBgMusic);

		this.gameObject.SetActive (true);
		ShowAnimations ();
	}

	public void OnClickTitle (RectTransform rect)
	{
		SoundController.SharedController ().PlayButtonSound ();
		// Killing by id stops a pulse still running from an earlier tap, so pulses never stack.
		DOTween.Kill ("logoScaling");
		// The logo returns to scale 1 in 0.125 s. Then four yoyo loops of 0.25 s go to 1.2, 1, 1.2
		// and 1, so it ends at normal size.
		rect.DOScale (1, 0.125f).SetId ("logoScaling").OnComplete (() => {
			rect.DOScale (1.2f, 0.25f).SetId ("logoScaling").SetEase (Ease.InOutSine).SetLoops (4, LoopType.Yoyo);
		});
	}

	public void OnClickMoreFun (RectTransform rt)
	{
		SoundController.SharedController ().PlayButtonSound ();
		rt.DOShakeScale (0.5f, 0.1f, 10, 90);
		// Shows a Unity ad when the more-apps call returns false.
		if (!AdController.SharedInstance ().ShowChartboostMoreApps ()) {
			AdController.SharedInstance ().ShowUnityAd ();
		}
	}

	public void OnClickRateUs (RectTransform rt)
	{
		SoundController.SharedController ().PlayButtonSound ();
		rt.DOShakeScale (0.5f, 0.1f, 10, 90);
		// Only Android and iOS open a store page; other platforms just get the shake and the
		// sound.
		if (Application.platform == RuntimePlatform.Android) {
			Application.OpenURL ("https://play.google.com/store/apps/details?id=ANDROID_PACKAGE_ID");
		} else if (Application.platform == RuntimePlatform.IPhonePlayer) {
			Application.OpenURL ("https://itunes.apple.com/app/idAPP_STORE_ID");
		}
	}

	public void OnClickShare (RectTransform rt)
	{
		SoundController.SharedController ().PlayButtonSound ();
		rt.DOShakeScale (0.5f, 0.1f, 10, 90);
		GameController.Share ();
	}

	public void OnClickMusic (RectTransform rt)
	{
		rt.DOShakeScale (0.5f, 0.1f, 10, 90);
		// Passes the toggle's current isOn value, so SoundController receives the state the player
		// chose.
		SoundController.SharedController ().OnClickedMusicButton (rt.GetComponent <Toggle> ().isOn);
	}

	public void OnClickSound (RectTransform rt)
	{
		rt.DOShakeScale (0.5f, 0.1f, 10, 90);
		SoundController.SharedController ().OnClickedSoundButton (rt.GetComponent <Toggle> ().isOn);
	}
}
