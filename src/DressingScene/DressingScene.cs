/*
 * Runs the dressing screen's entry fade, its finish sequence and navigation away. Show starts the
 * music, puts the scene first among its siblings, activates it and fades the black cover panel out
 * before kicking the main grid's scroll. OnClickNextScene hides both grids and plays a timed
 * reveal of the frame and of the capture, replay and home buttons. Leaving through main menu or
 * replay builds the next scene through GameController, retires this one with DestroyMe, then
 * requests a full-screen ad. A DressingGridManager on the same GameObject is required.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DressingScene : MonoBehaviour
{
		public Image panel;
		public Transform captureButton;
		public Transform replayButton;
		public Transform homeButton;
		public Transform character;
		public Transform frame;
		public Transform nextSceneButton;
		public GameObject frameParticles;

		void Awake ()
		{
				ResetAnimations ();
		}

		public void Show ()
		{
				SoundController soundController = SoundController.SharedController ();
				soundController.PlayBackgroundMusic (soundController.DressingBgMusic);
		
				transform.SetAsFirstSibling ();
				gameObject.SetActive (true);

				ShowAnimations ();
		}

		void ShowAnimations ()
		{
				panel.DOFade (0f, .5f).SetEase (Ease.Linear).OnComplete (() => {
						// Requires a DressingGridManager on this GameObject, with a ScrollRect on
						// the first child of its main grid.
						Transform child0 = GetComponent<DressingGridManager> ().mainGridTransform.GetChild (0);
						child0.GetComponent<ScrollRect> ().velocity = Vector2.down * 1500;		//since Scroll rect is inverted, so we need to give negative value
				});

		}

		void ResetAnimations ()
		{
				// Starts fully black so the fade in ShowAnimations reveals the scene.
				panel.color = Color.black;
		}
		
		public void OnClickMainMenu ()
		{
				SoundController.SharedController ().PlayButtonSound ();
				GameController.SharedInstance ().InstantiateMainMenuScene ().Show ();
				GameController.SharedInstance ().DestroyMe (gameObject);

				AdController.SharedInstance ().ShowChartboostFullscreenAd ();
		}

		public void OnClickReplay ()
		{
				SoundController.SharedController ().PlayButtonSound ();
				GameController.SharedInstance ().InstantiateCharacterSelectionScene ().Show ();
				GameController.SharedInstance ().DestroyMe (gameObject);

				AdController.SharedInstance ().ShowChartboostFullscreenAd ();
		}

		public void OnClickCapture ()
		{
				AdController.SharedInstance ().HideAdmobBanner ();

				SoundController soundController = SoundController.SharedController ();
				soundController.PlayFX (soundController.CaptureSound);

				GameController.SharedInstance ().snapShot.CaptureAndSaveToAlbum ();
		}

		public void OnClickNextScene ()
		{
				SoundController soundController = SoundController.SharedController ();
				soundController.PlayFX (soundController.WhooshSound);
		
				nextSceneButton.gameObject.SetActive (false);
				GetComponent<DressingGridManager> ().HideSubGrid ();
				GetComponent<DressingGridManager> ().HideMainGrid ();
		
				// Timeline in seconds: frame at 0.6, capture button at 1.6, replay at 2.05, home
				// at 2.5, and all three sway loops also begin at 2.5.
				float animStartTime = .6f;
				frame.localScale = new Vector3 (1.5f, 1.5f, 1.5f);
				// The frame is activated only when its delayed tween starts and shrinks from 1.5
				// to 1 with an accelerating ease; at the end the character is scaled to 0.7 and
				// the particles turn on.
				frame.DOScale (1f, 0.5f).SetEase (Ease.InExpo).SetDelay (animStartTime).OnStart (() => {
						frame.gameObject.SetActive (true);
				}).OnComplete (() => {
						character.transform.localScale = new Vector3 (0.7f, .7f, .7f);
						frameParticles.SetActive (true);

						SoundController.SharedController ().PlayFX (SoundController.SharedController ().ThankYouImReady);
				});	
				animStartTime += 1;
				captureButton.gameObject.SetActive (true);
				captureButton.localScale = Vector3.zero;
				captureButton.DOScale (1f, 0.5f).SetEase (Ease.OutBack).SetDelay (animStartTime);

				animStartTime += .45f;
				replayButton.gameObject.SetActive (true);
				replayButton.localScale = Vector3.zero;
				replayButton.DOScale (1f, 0.5f).SetEase (Ease.OutBack).SetDelay (animStartTime);

				animStartTime += .45f;
				homeButton.gameObject.SetActive (true);
				homeButton.localScale = Vector3.zero;
				homeButton.DOScale (1, .5f).SetEase (Ease.OutBack).SetDelay (animStartTime);

				// Each button starts tilted -10 degrees and swings to +10 and back forever; the
				// different durations of 0.9, 1 and 0.8 s keep the three out of step.
				homeButton.localRotation = Quaternion.Euler (new Vector3 (0, 0, -10));
				replayButton.localRotation = Quaternion.Euler (new Vector3 (0, 0, -10));
				captureButton.localRotation = Quaternion.Euler (new Vector3 (0, 0, -10));

				homeButton.DORotate (new Vector3 (0, 0, 10), .9f).SetEase (Ease.InOutSine).SetDelay (animStartTime).SetLoops (-1, LoopType.Yoyo);
				replayButton.DORotate (new Vector3 (0, 0, 10), 1, RotateMode.Fast).SetEase (Ease.InOutSine).SetDelay (animStartTime).SetLoops (-1, LoopType.Yoyo);
				captureButton.DORotate (new Vector3 (0, 0, 10), .8f).SetEase (Ease.InOutSine).SetDelay (animStartTime).SetLoops (-1, LoopType.Yoyo);
		}

		public void OnDressingCompleted ()
		{
				// Does at once what the grid manager's coroutine does after its 3 s wait, reading
				// the button through GetComponent on this GameObject.
				Transform nextSceneButton = GetComponent<DressingScene> ().nextSceneButton;
				nextSceneButton.gameObject.SetActive (true);
				
				//pulsing effect on next scene button
				Vector3 finalPos = nextSceneButton.position;
				Vector3 startingPos = finalPos;
				startingPos.x -= 1;
				nextSceneButton.position = startingPos;
				
				nextSceneButton.DOMove (finalPos, 1).SetEase (Ease.InOutSine).SetLoops (-1, LoopType.Yoyo);
		}
}
