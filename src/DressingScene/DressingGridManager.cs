/*
 * Drives the dressing screen's item menus: a main grid of category buttons that pulse until
 * picked, and a side sub grid that is rebuilt with the picked category's thumbnails. Picking a
 * category records its button name, sets selectedDressType, plays a voice clip, slides the sub
 * grid out, refills it and slides it back. Picking a thumbnail passes its index to the resource
 * manager and applies the loaded sprite to the character. Start runs the setup in order: create
 * the tracker list, start the pulses, reapply the earlier hair and necklace choices, then open the
 * default category. Seven distinct category picks reveal the next-scene button after a delay.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class DressingGridManager : MonoBehaviour
{
		public DressingCharacter character;
		public GameObject SubGridButtonPrefab;
		public Transform subGridContentTransform;
		public Transform subGridTransform;
		public Transform mainGridContentTransform;
		public Transform mainGridTransform;
		public Transform DefaultSelectedDressingItem;

		/// <summary>
		/// Category that sub-grid clicks apply to; each recognised main-grid click sets it, and an
		/// unknown button name leaves it unchanged.
		/// </summary>
		DressingCharacter.DressType selectedDressType;
		/// <summary>
		/// Distinct main-grid button names picked so far, including the default one opened in
		/// Start; its count decides completion.
		/// </summary>
		List<string> progressTrackerList;
		
		// Use this for initialization
		void Start ()
		{
				progressTrackerList = new List<string> ();
				showpopupsOfMainGrid ();

				// Runs before setDefaultSubGrid, which then sets selectedDressType from the
				// default button, replacing the NECKLACE value this leaves behind.
				setSelectedSpritesOfMakeup ();
				setDefaultSubGrid ();
		}

		public void OnClickSubGridButton (int index)
		{
				SoundController.SharedController ().PlayButtonSound ();
				// index is the button's position in the numerically sorted sub-grid array; the
				// resource manager loads file index + 1, so button 0 maps to sprite 1.
				Sprite selectedSprite = DressingResourceManager.SharedInstance ().getCharacterSprite (selectedDressType, index);
				character.ChangeCharacterSprite (selectedDressType, selectedSprite, false);
		}

		IEnumerator OnDressingCompleted ()
		{
				yield return new WaitForSeconds (3f);
				// Expects a DressingScene component on the same GameObject.
				Transform nextSceneButton = GetComponent<DressingScene> ().nextSceneButton;
				nextSceneButton.gameObject.SetActive (true);
				
				//pulsing effect on next scene button
				Vector3 finalPos = nextSceneButton.position;
				Vector3 startingPos = finalPos;
				// Starts the button one world unit to the left, so the endless yoyo slides it
				// between there and its placed position.
				startingPos.x -= 1;
				nextSceneButton.position = startingPos;

				nextSceneButton.DOMove (finalPos, 1).SetEase (Ease.InOutSine).SetLoops (-1, LoopType.Yoyo);
		}

		public void OnClickMainGridButton (Transform t)
		{
				// The name is recorded before the switch, so any new name counts, while a repeat
				// click neither adds it again nor restarts completion; the coroutine starts when
				// the seventh distinct name is added.
				if (!progressTrackerList.Contains (t.name)) {
						progressTrackerList.Add (t.name);
			
						if (progressTrackerList.Count >= 7) {
								StartCoroutine (OnDressingCompleted ());
						}
				}


				SoundController soundController = SoundController.SharedController ();
		
				switch (t.name) {
				case "BagButton":
						selectedDressType = DressingCharacter.DressType.BAG;
						soundController.PlayFX (soundController.BeautifulBags);
						break;
				case "HairButton":
						selectedDressType = DressingCharacter.DressType.HAIR;
						soundController.PlayFX (soundController.HowMyHairLooking);
						break;
				case "CrownButton":
						selectedDressType = DressingCharacter.DressType.CROWN;
						soundController.PlayFX (soundController.IWantToWearACrown);
						break;
				case "DressButton":
						selectedDressType = DressingCharacter.DressType.DRESS;
						soundController.PlayFX (soundController.ChooseADress);
						break;
				case "ShoesButton":
						selectedDressType = DressingCharacter.DressType.SHOES;
						soundController.PlayFX (soundController.IWantToWearNiceShoes);
						break;
				case "NecklaceButton":
						selectedDressType = DressingCharacter.DressType.NECKLACE;
						soundController.PlayFX (soundController.MyJewlery);
						break;
				case "MaskButton":
						selectedDressType = DressingCharacter.DressType.MASK;
						soundController.PlayFX (soundController.ILikeToWearAMask);
						break;
				default:
						break;
				}

				// With an unrecognised name this reloads the previous category's sprites.
				Sprite[] selectedSprites = DressingResourceManager.SharedInstance ().getSubGridSprites (selectedDressType);
	
				// The grid is rebuilt only when the slide-out finishes, so the old buttons stay
				// visible while the grid moves away.
				HideSubGrid ().OnComplete (() => {
						changeSubGrid (selectedSprites);
				});

				ShowSubGrid ().SetDelay (0.35f).OnComplete (() => {
						//to start scrolling early 
						Transform child0 = subGridTransform.GetChild (0);
						child0.GetComponent<ScrollRect> ().velocity = Vector2.down * 2000;		//since Scroll rect is inverted, so we need to give negative value
				});

				/////popout effect(scaling the clicked object)
				t.DOKill ();
				t.DOScale (Vector3.one, .5f).SetEase (Ease.OutQuad);
		}

		void changeSubGrid (Sprite[] subGridSprites)
		{
				// Destroy is deferred to the end of the frame, so childCount stays fixed during
				// the loop and every old child is reached by index.
				for (int i = 0; i < subGridContentTransform.childCount; i++) {
						Destroy (subGridContentTransform.GetChild (i).gameObject);
				}

				int index = 0;
				foreach (Sprite sp in subGridSprites) {
						GameObject subGridButton = Instantiate (SubGridButtonPrefab, Vector3.zero, Quaternion.identity) as GameObject;
						subGridButton.transform.SetParent (subGridContentTransform);
						subGridButton.transform.localScale = Vector3.one;
						subGridButton.GetComponent<Image> ().sprite = sp;
						// Copies the loop counter so each listener keeps its own value; capturing
						// index directly would give every button the final count.
						int buttonIndex = index;
						subGridButton.GetComponent<Button> ().onClick.AddListener (() => {
								OnClickSubGridButton (buttonIndex);
						});
						index++;
				}

				//setting the position and size of added content
				subGridContentTransform.GetComponent<RectTransform> ().anchoredPosition = Vector2.zero;
				Vector2 dim = subGridContentTransform.GetComponent<RectTransform> ().sizeDelta;
				// Example: 8 sprites give 8 * 105 + 50 = 890 units of content height.
				dim.y = index * 105 + 50;		//105 is height of each button
				subGridContentTransform.GetComponent<RectTransform> ().sizeDelta = dim;
		}

		void setDefaultSubGrid ()
		{
				// Goes through the normal click path, so the default item also enters
				// progressTrackerList and plays its voice clip.
				OnClickMainGridButton (DefaultSelectedDressingItem);
		}

		void setSelectedSpritesOfMakeup ()
		{
				selectedDressType = DressingCharacter.DressType.HAIR;
				Sprite selectedSprite = DressingResourceManager.SharedInstance ().getCharacterSprite (selectedDressType, GameController.SharedInstance ().SelectedHairIndex);
				character.ChangeCharacterSprite (selectedDressType, selectedSprite, true);

				selectedDressType = DressingCharacter.DressType.NECKLACE;
				selectedSprite = DressingResourceManager.SharedInstance ().getCharacterSprite (selectedDressType, GameController.SharedInstance ().SelectedNecklaceIndex);
				character.ChangeCharacterSprite (selectedDressType, selectedSprite, true);
		}

		void showpopupsOfMainGrid ()
		{
				for (int i=0; i<mainGridContentTransform.childCount; i++) {
						Transform t = mainGridContentTransform.GetChild (i);

						// Pulses each category button between normal size and 1.1 scale until
						// OnClickMainGridButton kills the tween.
						t.DOScale (new Vector3 (1.1f, 1.1f, 1.1f), 1).SetEase (Ease.InOutSine).SetLoops (-1, LoopType.Yoyo).SetId (t.name);
				}
		}

		public Tweener HideSubGrid ()
		{
				// Slides the sub grid to x = 140 over 0.5 s and returns the tween so callers can
				// chain OnComplete.
				return subGridTransform.GetComponent<RectTransform> ().DOAnchorPos (new Vector2 (140, 0), .5f).SetEase (Ease.OutQuad);
		}

		public Tweener HideMainGrid ()
		{
				return mainGridTransform.GetComponent<RectTransform> ().DOAnchorPos (new Vector2 (-200, 0), .5f).SetEase (Ease.OutQuad);
		}

		Tweener ShowSubGrid ()
		{
				return subGridTransform.GetComponent<RectTransform> ().DOAnchorPos (Vector2.zero, .5f).SetEase (Ease.InQuad);
		}

}
