/*
 * Runs a step-by-step face and hair washing mini-game in which a player-facing step index decides
 * which cleaning item may be used next. The steps run soap, shampoo, pimple remover, scrubber,
 * cucumber, lotion and then steamer. Clicks start each step's DOTween animation, and drag events
 * build up an overlay's alpha until that step is done. Soap, shampoo and scrub each end by arming
 * the shower, and the shower and towel then run as a pair. `OnShowerComplete` and
 * `OnTowelComplete` close those phases, and the towel callback restores the pulse on the next
 * item. Shared booleans gate every handler, and the steamer step ends by revealing the next-scene
 * button.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using DG.Tweening;
using UnityEngine.SocialPlatforms;
using UnityEngine.EventSystems;

public class WashingScene : MonoBehaviour
{
	public Transform nextSceneButton;
	public Transform homeButton;
	public ProgressBar progressbar;

	public GameObject starParticles;
	public GameObject starParticles2;

	public GameObject steamer;
	public Image panel;
	public Image[] cleaningItems;
	public RectTransform[] cleaningItemsHolders;
	public Transform[] pimpleSpots;
	public Image handImage;
	public Image hairWetImage;
	public Image hairDryImage;
	public Image hairBubblesImage;
	public Image eyesImage;
	public Image eyesDust;
	public Image eyesLotion;
	public Image eyesCocumber;
	public Transform[] soapSpots;
	public Image soapOnFace;
	public Image dirtOnFace;
	public Image scrubOnFace;
	public Transform scrubber;
	public Transform[] shampoSpots;
	public Image shampoOnFace;
	public Transform firstPimpleSpot;

	public Sprite openedEyeSprite;
	public Sprite closedEyeSprite;

	public Sprite wetHairSprite;
	public Sprite dryHairSprite;

	public Image showerImage;
	public DOTweenPath showerPath;
	public ParticleSystem showerParticles;
	public AudioSource showerAudioSource;

	public Image towelImage;
	public DOTweenPath towelPath;

	/// <summary>
	/// Index of the step whose item may be clicked next, from 0 (soap) to 6 (steamer); soap,
	/// shampoo and scrubber advance it when clicked, while pimple remover, cucumber and lotion
	/// advance it only when their step finishes.
	/// </summary>
	private int currentCleaningItemIndex;
	private int totalPimplesRemoved;

	private Vector3 startingPositionOfPimpleRemover;

	/// <summary>
	/// Set when a rub finishes or a shower starts, and cleared only by `OnTowelComplete`, so
	/// cleaning-item clicks stay blocked through the whole shower and towel phase.
	/// </summary>
	private bool isShowering;

	private bool shouldRubSoap;
	private bool shouldRubShampo;
	private bool shouldRubScrubber;

	/// <summary>
	/// Each of these is set when its rub reaches full alpha and consumed by the next shower click,
	/// which also fades the matching overlay.
	/// </summary>
	private bool shouldShowerAfterSoap;
	private bool shouldShowerAfterShampo;
	private bool shouldShowerAfterScrub;

	/// <summary>
	/// Set by `OnShowerComplete` and cleared on the first towel click, so the towel only works once
	/// per shower.
	/// </summary>
	private bool canTowel;
	/// <summary>
	/// True from an accepted item click until that step signals completion, which blocks both item
	/// clicks and a plain shower.
	/// </summary>
	private bool isCleaning;

	/// <summary>
	/// While true the blink timer pauses and `Update` forces the closed-eye sprite, as when the
	/// cucumber is over the eyes.
	/// </summary>
	private bool isEyesClosed;
	bool isEyeOpened = true;

	/// <summary>
	/// Elapsed time at which the next blink toggle happens; it moves forward by the open or closed
	/// duration after each toggle.
	/// </summary>
	float timeToTakeActionOnEye = EYE_OPENING_TIME;
	float _t = 0f;
	private const float EYE_OPENING_TIME = 3f;
	private const float EYE_CLOSING_TIME = 0.5f;

	/// <summary>
	/// Stops the pimple remover intro from running twice; `OnClickPimple` ignores clicks until this
	/// is set.
	/// </summary>
	private bool isPimpleRemoverAlreadySelected;

	void Awake()
	{
		// Starts the panel black and the home button at zero scale, so that `Show` can fade and
		// pop them in.
		ResetAnimations();
	}

	public void Show()
	{
		SoundController.SharedController().PlayBackgroundMusic(SoundController.SharedController().WashingBgMusic);
		gameObject.SetActive(true);
		ShowAnimations();
	}

	private void ShowAnimations()
	{
		// Running delay: the panel fades over 0.5s and is then destroyed, the home button pops at
		// 0.5s, and the first item begins pulsing at 1.0s.
		float d = 0;

		panel.DOFade(0, 0.5f).SetEase(Ease.Linear).OnComplete(() => Destroy(panel.gameObject));

		d += 0.5f;

		homeButton.DOScale(1, 0.5f).SetEase(Ease.OutBack).SetDelay(d);

		d += 0.5f;

		// The "CleaningScale" id lets any click kill the pulse by id; this same id is reused for
		// the shower-button pulse.
		cleaningItems[currentCleaningItemIndex].transform.DOScale(1.2f, 1.0f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine).SetDelay(d).SetId("CleaningScale");
	}

	private void ResetAnimations()
	{
		panel.color = Color.black;
		homeButton.localScale = Vector3.zero;
	}

	void Update()
	{
		// Blink cycle example: the eyes start open with the threshold at 3, close at t=3 with the
		// threshold moved to 3.5, open at 3.5 with the threshold moved to 6.5, and so on.
		if (!isEyesClosed)
		{
			if (_t >= timeToTakeActionOnEye)
			{
				isEyeOpened = !isEyeOpened;
				timeToTakeActionOnEye += isEyeOpened ? EYE_OPENING_TIME : EYE_CLOSING_TIME;
				eyesImage.sprite = isEyeOpened ? openedEyeSprite : closedEyeSprite;
			}

			_t += Time.deltaTime;
		}
		else
		{
			eyesImage.sprite = closedEyeSprite;
		}
	}

	public void OnClickMainMenu()
	{
		SoundController.SharedController().PlayButtonSound();
		GameController.SharedInstance().InstantiateMainMenuScene().Show();
		GameController.SharedInstance().DestroyMe(gameObject);
		// The fullscreen ad is requested only when returning to the main menu, not when going on
		// to the makeup scene.
		AdController.SharedInstance().ShowAdmobFullscreenAd();
	}

	public void OnClickNextScene()
	{
		SoundController.SharedController().PlayFX(SoundController.SharedController().WhooshSound);
		GameController.SharedInstance().InstantiateMakeupScene().Show();
		GameController.SharedInstance().DestroyMe(gameObject);
	}

	/// <summary>
	/// Ignores the click unless nothing is showering or cleaning and the clicked index equals the
	/// current step, so items can only be used in order.
	/// </summary>
	public void OnClickCleaningItem(int cleaningItemIndex)
	{
		SoundController.SharedController().PlayButtonSound();

		if (!isShowering && !isCleaning && currentCleaningItemIndex == cleaningItemIndex)
		{
			isCleaning = true;

			DOTween.Kill("CleaningScale");
			// Killing the pulse can leave the item at any scale, so it is reset to 1 before the
			// step animation starts.
			cleaningItems[currentCleaningItemIndex].transform.localScale = Vector3.one;

			switch (cleaningItemIndex)
			{
				case 0:
				OnClickSoap();
				currentCleaningItemIndex++;
				break;

				case 1:
				OnClickShampo();
				currentCleaningItemIndex++;
				break;

				case 2:
				// The step index is not advanced here; `OnClickPimple` does that after the sixth
				// pimple.
				OnClickPimpleRemover();
				break;

				case 3:
				OnClickScrubber();
				currentCleaningItemIndex++;
				break;

				case 4:
				OnClickCocumber();
				break;

				case 5:
				OnClickLotion();
				break;

				case 6:
				OnClickSteamer();
				break;
			}
		}
	}

	/// <summary>
	/// Builds a 7-second timeline with `delay` advancing by 1 per step. The bottle hovers 2.5 up
	/// and 1.5 left of each spot in the order 0, 2, 1. Each spot is lifted 2.5 up and dropped back
	/// one second after the bottle arrives, and it is activated only as its drop starts. The bottle
	/// returns at 6s, and rubbing is enabled only when that return finishes.
	/// </summary>
	private void OnClickSoap()
	{
		Vector3 cleaningItemStartingPos = cleaningItems[currentCleaningItemIndex].transform.position;		

		float delay = 0;

		Vector3 posToMove = soapSpots[0].position;posToMove.y += 2.5f;posToMove.x -= 1.5f;
		cleaningItems[currentCleaningItemIndex].transform.DOMove(posToMove, 1.0f).SetEase(Ease.OutQuad);
		cleaningItems[currentCleaningItemIndex].transform.DORotate(new Vector3(0, 0, 300), 1.0f).SetEase(Ease.OutQuad);
		delay++;

		// The spot's layout position is kept as the drop target before the spot is moved above it.
		Vector3 startingPos = soapSpots[0].position; Vector3 topPos = startingPos; topPos.y += 2.5f;soapSpots[0].position = topPos;
		soapSpots[0].DOMove(startingPos, 1.0f).SetDelay(delay).SetEase(Ease.OutQuad).OnStart(() =>
		{
			soapSpots[0].gameObject.SetActive(true);
			SoundController.SharedController().PlayFX(SoundController.SharedController().DrippingDropSound);
		});
		delay++;

		posToMove = soapSpots[2].position;posToMove.y += 2.5f;posToMove.x -= 1.5f;
		cleaningItems[currentCleaningItemIndex].transform.DOMove(posToMove, 1.0f).SetDelay(delay).SetEase(Ease.OutQuad);
		delay++;

		startingPos = soapSpots[2].position; topPos = startingPos; topPos.y += 2.5f;soapSpots[2].position = topPos;
		soapSpots[2].DOMove(startingPos, 1.0f).SetDelay(delay).SetEase(Ease.OutQuad).OnStart(() =>
		{
			soapSpots[2].gameObject.SetActive(true);
			SoundController.SharedController().PlayFX(SoundController.SharedController().DrippingDropSound);
		});
		delay++;

		posToMove = soapSpots[1].position;posToMove.y += 2.5f;posToMove.x -= 1.5f;
		cleaningItems[currentCleaningItemIndex].transform.DOMove(posToMove, 1.0f).SetDelay(delay).SetEase(Ease.OutQuad);
		delay++;

		startingPos = soapSpots[1].position; topPos = startingPos; topPos.y += 2.5f;soapSpots[1].position = topPos;
		soapSpots[1].DOMove(startingPos, 1.0f).SetDelay(delay).SetEase(Ease.OutQuad).OnStart(() =>
		{
			soapSpots[1].gameObject.SetActive(true);
			SoundController.SharedController().PlayFX(SoundController.SharedController().DrippingDropSound);
		});
		delay++;

		cleaningItems[currentCleaningItemIndex].transform.DOMove(cleaningItemStartingPos, 1.0f).SetDelay(delay).SetEase(Ease.OutQuad);
		cleaningItems[currentCleaningItemIndex].transform.DORotate(Vector3.zero, 1.0f).SetDelay(delay).SetEase(Ease.OutQuad).OnComplete(() =>
		{
			shouldRubSoap = true;

			progressbar.ShowProgressBar();

			handImage.gameObject.SetActive(true);
			// Hint hand: one leg each way takes 0.5s, and 4 yoyo loops give about 4 seconds of
			// demo before the hand hides; rubbing is already enabled while it plays.
			handImage.transform.position = new Vector3(1, 1,0);

			SoundController.SharedController().PlayFX(SoundController.SharedController().RubRubSound);

			Sequence seq = DOTween.Sequence();
			seq.Append(handImage.transform.DOMove(new Vector3(-1, -1, 0), 0.5f).SetEase(Ease.Linear));
			seq.Append(handImage.transform.DOMove(new Vector3(1,1, 0), 0.5f).SetEase(Ease.Linear));
			seq.OnComplete(() =>
			{
				handImage.gameObject.SetActive(false);
			});
			seq.SetLoops(4, LoopType.Yoyo);
			seq.Play();
		});
	}

	/// <summary>
	/// Same timeline as the soap step, with a 1.2 horizontal offset and a different hand path; it
	/// arms `shouldRubShampo` instead.
	/// </summary>
	private void OnClickShampo()
	{
		Vector3 cleaningItemStartingPos = cleaningItems[currentCleaningItemIndex].transform.position;

		float delay = 0;

		Vector3 posToMove = shampoSpots[0].position;posToMove.y += 2.5f;posToMove.x -= 1.2f;
		cleaningItems[currentCleaningItemIndex].transform.DOMove(posToMove, 1.0f).SetEase(Ease.OutQuad);
		cleaningItems[currentCleaningItemIndex].transform.DORotate(new Vector3(0, 0, 300), 1.0f).SetEase(Ease.OutQuad);
		delay++;

		Vector3 startingPos = shampoSpots[0].position; Vector3 topPos = startingPos; topPos.y += 2.5f;shampoSpots[0].position = topPos;
		shampoSpots[0].DOMove(startingPos, 1.0f).SetDelay(delay).SetEase(Ease.OutQuad).OnStart(() =>
		{
			shampoSpots[0].gameObject.SetActive(true);
			SoundController.SharedController().PlayFX(SoundController.SharedController().DrippingDropSound);
		});
		delay++;

		posToMove = shampoSpots[2].position;posToMove.y += 2.5f;posToMove.x -= 1.2f;
		cleaningItems[currentCleaningItemIndex].transform.DOMove(posToMove, 1.0f).SetDelay(delay).SetEase(Ease.OutQuad);
		delay++;

		startingPos = shampoSpots[2].position; topPos = startingPos; topPos.y += 2.5f; shampoSpots[2].position = topPos;
		shampoSpots[2].DOMove(startingPos, 1.0f).SetDelay(delay).SetEase(Ease.OutQuad).OnStart(() =>
		{
			shampoSpots[2].gameObject.SetActive(true);
			SoundController.SharedController().PlayFX(SoundController.SharedController().DrippingDropSound);
		});
		delay++;

		posToMove = shampoSpots[1].position;posToMove.y += 2.5f;posToMove.x -= 1.2f;
		cleaningItems[currentCleaningItemIndex].transform.DOMove(posToMove, 1.0f).SetDelay(delay).SetEase(Ease.OutQuad);
		delay++;

		startingPos = shampoSpots[1].position; topPos = startingPos; topPos.y += 2.5f;shampoSpots[1].position = topPos;
		shampoSpots[1].DOMove(startingPos, 1.0f).SetDelay(delay).SetEase(Ease.OutQuad).OnStart(() =>
		{
			shampoSpots[1].gameObject.SetActive(true);
			SoundController.SharedController().PlayFX(SoundController.SharedController().DrippingDropSound);
		});
		delay++;

		cleaningItems[currentCleaningItemIndex].transform.DOMove(cleaningItemStartingPos, 1.0f).SetDelay(delay).SetEase(Ease.OutQuad);
		cleaningItems[currentCleaningItemIndex].transform.DORotate(Vector3.zero, 1.0f).SetDelay(delay).SetEase(Ease.OutQuad).OnComplete(() =>
		{
			shouldRubShampo = true;

			progressbar.ShowProgressBar();

			handImage.gameObject.SetActive(true);
			handImage.transform.position = new Vector3(2, 2,0);

			SoundController.SharedController().PlayFX(SoundController.SharedController().RubRubSound);

			Sequence seq = DOTween.Sequence();
			seq.Append(handImage.transform.DOMove(new Vector3(-2, 3, 0), 0.5f).SetEase(Ease.Linear));
			seq.Append(handImage.transform.DOMove(new Vector3(2, 2, 0), 0.5f).SetEase(Ease.Linear));
			seq.OnComplete(() =>
			{
				handImage.gameObject.SetActive(false);
			});
			seq.SetLoops(4, LoopType.Yoyo);
			seq.Play();
		});
	}

	/// <summary>
	/// Public, so it can also be reached apart from `OnClickCleaningItem`; it therefore repeats
	/// that method's pulse reset and checks the step itself.
	/// </summary>
	public void OnClickPimpleRemover()
	{
		if (currentCleaningItemIndex != 2 || isPimpleRemoverAlreadySelected)
		{
			return;
		}

		isPimpleRemoverAlreadySelected = true;

		DOTween.Kill("CleaningScale");
		cleaningItems[currentCleaningItemIndex].transform.localScale = Vector3.one;
		// Removing the Button stops the remover from receiving further clicks; later interaction
		// goes through `OnClickPimple`.
		Destroy(cleaningItems[currentCleaningItemIndex].GetComponent<Button>());

		startingPositionOfPimpleRemover = cleaningItems[currentCleaningItemIndex].transform.position;

		// The remover waits 2 units right of the first pimple, and the hint hand pulses 4 times
		// near that pimple after a 1s delay.
		Vector3 posToMove = firstPimpleSpot.position;posToMove.x += 2;
		cleaningItems[currentCleaningItemIndex].transform.DOMove(posToMove, 1.0f).SetEase(Ease.OutQuad);
		Vector3 animationHandStartingPos = firstPimpleSpot.position;animationHandStartingPos.x += 0.5f;animationHandStartingPos.y -= 0.6f;
		handImage.transform.position = animationHandStartingPos;

		handImage.transform.DOScale(1.2f, 0.5f).OnStart(() =>
		{
			handImage.gameObject.SetActive(true);
		}).SetEase(Ease.InOutQuad).SetLoops(4, LoopType.Yoyo).SetDelay(1.0f).OnComplete(() =>
		{
			handImage.gameObject.SetActive(false);
		});
	}

	/// <summary>
	/// The demo sequence is built now but played only after the scrubber scales in over 0.75s, and
	/// rubbing is enabled only after all 4 loops of the demo finish.
	/// </summary>
	private void OnClickScrubber()
	{
		progressbar.ShowProgressBar();

		scrubber.gameObject.SetActive(true);
		// Positions use z of 1 and -1 here, while dragging later pins z to 0.
		scrubber.position = new Vector3(1, 1, 1);
		scrubber.localScale = Vector3.zero;

		Sequence seq = DOTween.Sequence();
		seq.Append(scrubber.DOMove(new Vector3(-1f, -1f, -1), 0.5f).SetEase(Ease.Linear));
		seq.Append(scrubber.DOMove(new Vector3(1f, 1f, 1), 0.5f).SetEase(Ease.Linear));
		seq.OnComplete(() =>
		{
			shouldRubScrubber = true;
		});
		seq.SetLoops(4, LoopType.Yoyo);

		scrubber.DOScale(1, 0.75f).OnComplete(() =>
		{
			SoundController.SharedController().PlayFX(SoundController.SharedController().RubRubSound);

			seq.Play();
		});
	}

	/// <summary>
	/// Closing the eyes pauses the blink. The cucumber flies from the item's position to its own
	/// layout position over 2s, then waits 5s and shrinks out over 0.5s. After that the eyes
	/// reopen, stars play and the step moves on to the lotion.
	/// </summary>
	private void OnClickCocumber()
	{		
		isEyesClosed = true;

		Vector3 cleaningItemStartingPos = cleaningItems[currentCleaningItemIndex].transform.position;

		eyesCocumber.DOFade(1.5f, 1).SetEase(Ease.Linear);
		Vector3 posToMove = eyesCocumber.transform.position;
		eyesCocumber.transform.position = cleaningItemStartingPos;
		eyesCocumber.transform.DOMove(posToMove, 2).SetEase(Ease.OutQuad);

		eyesCocumber.transform.DOScale(0, 0.5f).OnComplete(() =>
		{
			// Toggling the particles off before on makes them fire again from the same object even
			// if they are already active.
			starParticles.transform.position = posToMove;
			starParticles.SetActive(false);
			starParticles.SetActive(true);
			SoundController.SharedController().PlayFX(SoundController.SharedController().SprinkleSound);

			isEyesClosed = false;
			eyesImage.sprite = openedEyeSprite;
			isCleaning = false;
			currentCleaningItemIndex++;
			cleaningItems[currentCleaningItemIndex].transform.DOScale(1.2f, 1.0f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine).SetId("CleaningScale");
		}).SetEase(Ease.InBack).SetDelay(5f);
	}

	/// <summary>
	/// The lotion fills in over 4s with a looping rub sound. On completion it removes the lotion
	/// and dust and swaps item holder 1 for holder 2, then advances to the steamer.
	/// </summary>
	private void OnClickLotion()
	{
		SoundController.SharedController().PlayFXLoop(SoundController.SharedController().CreamRubbingSound, 0);
		eyesLotion.DOFillAmount(1, 4).SetEase(Ease.Linear).OnComplete(() =>
		{
			SoundController.SharedController().soundAudioSourceLoop.Stop();

			eyesLotion.gameObject.SetActive(false);
			eyesDust.gameObject.SetActive(false);

			starParticles.transform.position = eyesLotion.transform.position;
			starParticles.SetActive(false);
			starParticles.SetActive(true);
			SoundController.SharedController().PlayFX(SoundController.SharedController().SprinkleSound);

			Vector3 posToMove = cleaningItemsHolders[1].position;
			// x = -20 slides the old holder off to the left before it is destroyed, while the new
			// holder slides to x = 0, both after 2.5s.
			posToMove.x = -20;
			cleaningItemsHolders[1].DOMove(posToMove, 1).SetDelay(2.5f).SetEase(Ease.OutQuad).OnStart(() => SoundController.SharedController().PlayFX(SoundController.SharedController().WhooshSound)).OnComplete(() => 
			{
				Destroy(cleaningItemsHolders[1].gameObject);
			});

			cleaningItemsHolders[2].gameObject.SetActive(true);
			posToMove = cleaningItemsHolders[2].position;
			posToMove.x = 0;
			cleaningItemsHolders[2].DOMove(posToMove, 1).SetEase(Ease.OutQuad).SetDelay(2.5f);

			isCleaning = false;
			currentCleaningItemIndex++;
			// The steamer pulse starts after 3s, while the holder slide that begins at 2.5s and
			// lasts 1s is still running.
			cleaningItems[currentCleaningItemIndex].transform.DOScale(1.15f, 1.0f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine).SetId("CleaningScale").SetDelay(3.0f);
		});
	}

	/// <summary>
	/// Last step: it does not advance the index or clear `isCleaning`, so no further item clicks
	/// are accepted.
	/// </summary>
	private void OnClickSteamer()
	{
		cleaningItems[currentCleaningItemIndex].transform.DOScale(0, 1).SetEase(Ease.InBack);
		Vector3 endPosition = steamer.transform.position;
		Vector3 startPosition = endPosition;
		// The steamer rises from 5 units below its layout position over 1.5s, and its first child
		// is activated only after it arrives.
		startPosition.y -= 5;

		steamer.transform.position = startPosition;
		steamer.transform.DOMove(endPosition, 1.5f).OnComplete(() => 
		{
			steamer.transform.GetChild(0).gameObject.SetActive(true);
		});
		steamer.SetActive(true);

		StartCoroutine(OnWashingCompleted());
	}

	/// <summary>
	/// Waits 3s, then shows the next-scene button sliding back and forth between 1 unit left of its
	/// layout position and that position, looping forever.
	/// </summary>
	private IEnumerator OnWashingCompleted()
	{
		yield return new WaitForSeconds(3);

		nextSceneButton.gameObject.SetActive(true);
		var finalPos = nextSceneButton.position;
		var startingPos = finalPos;
		startingPos.x -= 1;
		nextSceneButton.position = startingPos;
		nextSceneButton.DOMove(finalPos, 1).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine);
	}

	/// <summary>
	/// Branches are checked in order: after-soap, after-scrub, idle, after-shampoo. Each pending
	/// flag is consumed once, and a shampoo shower is still reached because its rub sets
	/// `isShowering`, which skips the idle branch. With no flag and no active step, a plain shower
	/// still plays.
	/// </summary>
	public void OnClickShower()
	{
		bool shouldShower = false;

		float duration = 5;

		if (shouldShowerAfterSoap)
		{
			shouldShowerAfterSoap = false;

			shouldShower = true;

			// The overlays fade out over the same 5s as the shower and are then destroyed, so each
			// can only be washed off once.
			soapOnFace.DOFade(0, duration).OnComplete(() => Destroy(soapOnFace.gameObject));
			dirtOnFace.DOFade(0, duration).OnComplete(() => Destroy(dirtOnFace.gameObject));

			DOTween.Kill("CleaningScale");
			showerImage.transform.localScale = Vector3.one;
		}
		else if (shouldShowerAfterScrub)
		{
			shouldShowerAfterScrub = false;

			shouldShower = true;

			DOTween.Kill("CleaningScale");
			showerImage.transform.localScale = Vector3.one;

			scrubOnFace.DOFade(0, duration).OnComplete(() => Destroy(scrubOnFace.gameObject));
		}
		else if (!isShowering && !isCleaning)
		{
			shouldShower = true;

			DOTween.Kill("CleaningScale");
			// In the idle case the pulse being killed belongs to the current item, not the shower
			// button.
			cleaningItems[currentCleaningItemIndex].transform.localScale = Vector3.one;
		}
		else if (shouldShowerAfterShampo)
		{
			shouldShowerAfterShampo = false;

			shouldShower = true;

			DOTween.Kill("CleaningScale");
			showerImage.transform.localScale = Vector3.one;

			shampoOnFace.DOFade(0, duration).OnComplete(() => Destroy(shampoOnFace.gameObject));
		}

		if (shouldShower)
		{
			SoundController.SharedController().PlayButtonSound();

			isShowering = true;
			// `DORestart` replays the shower path from its start each time; the shower's end is
			// handled by `OnShowerComplete`.
			showerPath.DORestart();
			hairBubblesImage.DOFade(1, duration).SetEase(Ease.Linear);
			showerParticles.Play();
			showerAudioSource.Play();
			hairWetImage.DOFade(1, duration);
			hairDryImage.DOFade(0, duration);
		}
	}

	public void OnShowerComplete()
	{
		// From here the towel pulses and becomes usable; the shower effects stop, but
		// `isShowering` stays set until the towel finishes.
		canTowel = true;

		towelImage.transform.DOScale(1.2f, 1.0f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine).SetId("TowelScale");

		showerParticles.Stop();
		showerAudioSource.Stop();
	}

	public void OnClickTowel()
	{
		if (canTowel)
		{
			canTowel = false;

			DOTween.Kill("TowelScale");
			towelImage.transform.localScale = Vector3.one;

			// Over 5s the bubbles and wet hair fade out while the dry hair fades in; the towel's
			// looping sound stops when the dry fade completes.
			hairBubblesImage.DOFade(0, 5).SetEase(Ease.Linear);
			towelPath.DORestart();
			hairWetImage.DOFade(0, 5);
			hairDryImage.DOFade(1, 5).OnComplete(() =>
			{
				PlayStarParticles2();

				SoundController.SharedController().soundAudioSourceLoop.Stop();
			});
			SoundController.SharedController().PlayFXLoop(SoundController.SharedController().TowelRubSound, 0.5f);

			SoundController.SharedController().PlayButtonSound();
		}
	}

	public void OnTowelComplete()
	{
		// Ends the shower and towel phase and restarts the pulse on whichever item is now current;
		// for soap and shampoo the index was already advanced on click.
		isShowering = false;

		cleaningItems[currentCleaningItemIndex].transform.DOScale(1.2f, 1.0f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine).SetId("CleaningScale");
	}

	public void OnClickPimple(Transform t)
	{
		// Counts only while the pimple remover step is active and its intro has run.
		if (currentCleaningItemIndex == 2 && isPimpleRemoverAlreadySelected)
		{
			// Stops any tweens still on the remover, such as its approach or an earlier wiggle,
			// before sending it to this pimple.
			cleaningItems[currentCleaningItemIndex].transform.DOKill();

			cleaningItems[currentCleaningItemIndex].transform.rotation = Quaternion.Euler(new Vector3(0, 0, -10));

			cleaningItems[currentCleaningItemIndex].transform.DOMove(t.position, 0.5f).SetEase(Ease.OutQuad).OnComplete(() =>
			{
				SoundController.SharedController().PlayFX(SoundController.SharedController().PimpleRemoveSound);

				// Two yoyo pairs of a 0.25s turn from -10 to +10 degrees give the squeezing
				// wiggle.
				cleaningItems[2].transform.DORotate(new Vector3(0, 0, 10), 0.25f).SetEase(Ease.Linear).SetLoops(4, LoopType.Yoyo);
			});
			t.DOScale(0, 0.5f).SetDelay(0.75f);

			// The counter goes up once per accepted call; at 6 the step ends.
			totalPimplesRemoved++;

			if (totalPimplesRemoved >= 6)
			{
				// Finish sequence: the remover returns after 2s with stars, holder 0 slides out
				// while holder 1 slides in after 4s, and the scrubber pulse starts after 5s.
				cleaningItems[currentCleaningItemIndex].transform.DOMove(startingPositionOfPimpleRemover, 1).SetEase(Ease.OutQuad).SetDelay(2).OnStart(() =>
				{
					PlayStarParticles2();
				});

				var posToMove = cleaningItemsHolders[0].position;
				posToMove.x = -20;
				cleaningItemsHolders[0].DOMove(posToMove, 1).SetDelay(4f).SetEase(Ease.OutQuad).OnStart(() => SoundController.SharedController().PlayFX(SoundController.SharedController().WhooshSound)).OnComplete(() =>
				{
					Destroy(cleaningItemsHolders[0].gameObject);
				});

				cleaningItemsHolders[1].gameObject.SetActive(true);
				posToMove = cleaningItemsHolders[1].position;
				posToMove.x = 0;
				cleaningItemsHolders[1].DOMove(posToMove, 1).SetEase(Ease.OutQuad).SetDelay(4f);

				currentCleaningItemIndex++;
				cleaningItems[currentCleaningItemIndex].transform.DOScale(1.2f, 1.0f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine).SetId("CleaningScale").SetDelay(5.0f);
				// `isCleaning` is cleared at once, so the scrubber can be clicked before its pulse
				// or its holder's slide-in begins.
				isCleaning = false;

				foreach (Transform pimpleSpot in pimpleSpots)
				{
					// The null check skips entries whose objects have been destroyed.
					if (pimpleSpot != null)
					{
						pimpleSpot.DOScale(0, 0.5f).SetDelay(0.75f);
					}
				}
			}
		}
	}

	public void OnDragBegin(BaseEventData data)
	{
		// Starts the looping scrub sound only while a rub step is armed; `OnDragEnd` stops the
		// loop unconditionally.
		if (shouldRubSoap || shouldRubShampo || shouldRubScrubber)
		{
			SoundController.SharedController().PlayFXLoop(SoundController.SharedController().ScrubbingSound, 0);
		}
	}

	public void OnDrag(BaseEventData data)
	{
		// Each drag event adds 0.3/45 ≈ 0.0067 alpha to the overlay, so going from 0 to full takes
		// 150 events; the spots fade by the same amount.
		float speedFactor = 0.3f / 45f;

		if (shouldRubSoap)
		{			
			Color c1 = soapOnFace.color;
			c1.a += speedFactor;
			soapOnFace.color = c1;

			// All spots take spot 0's color minus one step, so they fade in lockstep no matter
			// their own starting alpha.
			Color c2 = soapSpots[0].transform.GetComponent<Image>().color;
			c2.a -= speedFactor;		
			foreach(Transform t in soapSpots)
			{
				t.transform.GetComponent<Image>().color = c2;
			}

			// The progress bar receives the overlay alpha directly, so it reads as a value from 0
			// to 1.
			progressbar.UpdateProgressBar(soapOnFace.color.a);

			if (c1.a >= 1)
			{
				shouldRubSoap = false;
				isCleaning = false;
				// Setting `isShowering` blocks further item clicks until the towel finishes, and
				// `shouldShowerAfterSoap` picks the soap branch in `OnClickShower`.
				isShowering = true;
				shouldShowerAfterSoap = true;

				foreach (Transform t in soapSpots)
				{
					Destroy(t.gameObject);
				}

				// The shower button pulses under the shared "CleaningScale" id, so the next shower
				// click can stop it.
				showerImage.transform.DOScale(1.1f, 1.0f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine).SetId("CleaningScale");
				SoundController.SharedController().soundAudioSourceLoop.Stop();
			}
		}
		else if (shouldRubShampo)
		{			
			Color c1 = hairBubblesImage.color;
			c1.a += speedFactor;
			hairBubblesImage.color = c1;
			// The same color is written to the hair bubbles and the shampoo overlay, so both build
			// up together.
			shampoOnFace.color = c1;

			Color c2 = shampoSpots[0].transform.GetComponent<Image>().color;
			c2.a -= speedFactor;		
			foreach(Transform t in shampoSpots)
			{
				t.transform.GetComponent<Image>().color = c2;
			}

			progressbar.UpdateProgressBar(hairBubblesImage.color.a);

			if (c1.a >= 1)
			{
				shouldRubShampo = false;
				isCleaning = false;
				isShowering = true;
				shouldShowerAfterShampo = true;

				foreach (Transform t in shampoSpots)
				{
					Destroy(t.gameObject);
				}

				showerImage.transform.DOScale(1.1f, 1.0f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine).SetId("CleaningScale");
				SoundController.SharedController().soundAudioSourceLoop.Stop();
			}
		}
		else if (shouldRubScrubber)
		{					
			// The scrub overlay has no spots to fade; only the overlay alpha drives progress.
			Color c1 = scrubOnFace.color;
			c1.a += speedFactor;
			scrubOnFace.color = c1;

			progressbar.UpdateProgressBar(scrubOnFace.color.a);

			if (c1.a >= 1)
			{
				shouldRubScrubber = false;
				isCleaning = false;
				isShowering = true;
				shouldShowerAfterScrub = true;

				showerImage.transform.DOScale(1.1f, 1.0f).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.InOutSine).SetId("CleaningScale");

				// Once the scrub is full, the scrubber shrinks out over 1s and is destroyed, so
				// the follow-pointer code below is not reached again.
				scrubber.DOScale(0,1).SetEase(Ease.InBack).OnComplete(() =>
				{
					Destroy(scrubber.gameObject);
				});

				SoundController.SharedController().soundAudioSourceLoop.Stop();
			}
			else
			{
				// Until then the scrubber follows the pointer in world space, with z forced to 0
				// so it stays on the 2D plane.
				Vector3 pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);
				pos.z = 0;
				scrubber.position = pos;
			}
		}
	}

	public void OnDragEnd(BaseEventData data)
	{
		SoundController.SharedController().soundAudioSourceLoop.Stop();
	}

	private void PlayStarParticles2()
	{
		// Deactivating first makes the reactivation restart the effect even if it is still
		// showing.
		starParticles2.SetActive(false);
		SoundController.SharedController().PlayFX(SoundController.SharedController().ShimmerSound);
		starParticles2.SetActive(true);
	}
}
