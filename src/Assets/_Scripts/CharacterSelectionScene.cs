/*
 * Plays the character selection screen's intro. A black cover panel fades out and is destroyed,
 * the title text slides in, and the character images pop in one after another with a voice line
 * after the last one. After that, the characters pulse in turn every three seconds. Awake puts
 * everything in its hidden starting state, Show brings the screen to the front and starts the
 * sequence, and picking a character replaces this screen with the washing scene.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>Controls the character selection scene functionality</summary>
public class CharacterSelectionScene : MonoBehaviour
{
	public Image panel;

	public Image[] characters;
	public Image text;

	void Awake()
	{
		ResetAnimations ();
	}

	void OnEnable()
	{
		// Play sound
		SoundController sc = SoundController.SharedController ();

		sc.PlayBackgroundMusic (sc.MainMenuBgMusic);
	}

	#region PUBLIC

	public void Show()
	{
		transform.SetAsLastSibling (); // bring to top

		gameObject.SetActive (true);

		ShowAnimations ();
	}

	#endregion

	#region ANIMATIONS

	private void ShowAnimations()
	{
		panel.DOFade (0, 0.5f)
			.SetEase (Ease.OutCirc)
			.OnComplete (() => {
				Destroy(panel.gameObject);
			});

		float delay = 0.4f;

		// Character selection text
		text.GetComponent<RectTransform>().DOAnchorPos(new Vector2(-150, -350), 0.5f)
			.SetEase (Ease.InCirc)
			.SetDelay (delay);

		delay += 0.4f;

		for (int i = 0; i < characters.Length; i++) 
		{
			if (i != characters.Length - 1) 
			{
				characters [i].transform.DOScale (1, 0.5f)
					.SetEase (Ease.OutBack)
					.SetDelay (delay);
			} else // play some audio after the last animation
			{
				characters [i].transform.DOScale (1, 0.5f)
					.SetEase (Ease.OutBack)
					.SetDelay (delay)
					.OnComplete (() => {
						SoundController soundController = SoundController.SharedController ();
						soundController.PlayFX(soundController.WhichCharacterDoYouLike);
					});
			}

			delay += 0.25f;
		}

		// With three characters, they start at 0.8, 1.05 and 1.3 s and the loop leaves delay at
		// 1.55. Pulsing therefore first starts at 3.55 s and repeats every 3 s until
		// ResetAnimations cancels it, and it is invoked by name.
		delay += 2f;

		InvokeRepeating ("animateCharacters", delay, 3);
	}
		


	/// <summary>
	/// Each character scales to 1.1 and back over one second, starting 0.5 s after the previous
	/// one, and its scale is then set back to exactly 1.
	/// </summary>
	private void animateCharacters()
	{
		float delay = 0;
		foreach (Image character in characters) {
			Image refCharacter = character;

			Tweener anim = refCharacter.transform.DOScale (1.1f, 0.5f).
			SetEase (Ease.OutCirc).
			SetLoops (2, LoopType.Yoyo)
				.SetDelay(delay);

			anim.OnComplete (() => {
				refCharacter.transform.localScale = Vector3.one;
			});

			delay += 0.5f;
		}
	}

	public void OnClickTitle(RectTransform rect)
	{
		SoundController.SharedController ().PlayButtonSound ();

		// Killing tweens with this id first stops repeated clicks from stacking scale tweens. The
		// four yoyo loops end back at scale 1.
		DOTween.Kill ("logoScaling", false);
		rect.DOScale (1, 0.125f).SetId ("logoScaling").OnComplete (() => {
			rect.DOScale (1.2f, 0.25f).SetId ("logoScaling").SetEase(Ease.InQuart).SetLoops(4, LoopType.Yoyo);
		});
	}

	private void ResetAnimations()
	{
		// Stops the repeating animateCharacters call. Setting each scale to zero below lets
		// ShowAnimations pop the characters up to 1.
		CancelInvoke ();

		panel.color = Color.black;

		text.GetComponent<RectTransform>().anchoredPosition = new Vector2(50, -1000);

		foreach (Image character in characters) 
		{
			character.transform.localScale = Vector3.zero;
		}
	}

	#endregion

	public void OnClickAnyCharacter()
	{
		SoundController.SharedController ().PlayButtonSound ();

		GameController.SharedInstance ().DestroyMe (gameObject);
		GameController.SharedInstance ().InstantiateWashingScene ().Show ();
	}
}
