/*
 * Runs the makeup screen's two menus: a main grid of category buttons and a sub grid of item
 * buttons that is rebuilt for each category. Picking a category sets selectedMakeupType and slides
 * the sub grid out. It then refills the grid from MakeupResourceManager and slides it back in.
 * Picking an item sends the matching sprite to MakeupCharacter. After nine distinct categories
 * have been tapped, the next-scene button on the sibling MakeupScene appears.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;


public class MakeupGridManager : MonoBehaviour {
	public MakeupCharacter character;

	public GameObject SubGridButtonPrefab;

	public Transform subGridContentTransform;
	public Transform subGridTransform;

	public Transform mainGridContentTransform;
	public Transform mainGridTransform;

	private MakeupCharacter.MakeupType selectedMakeupType;

	/// <summary>
	/// Holds the distinct category names tapped so far. Reaching nine entries completes the makeup.
	/// </summary>
	List<string> progressTrackerList;
	bool isMakeupAlreadyCompleted = false;

   	void Start () {
		progressTrackerList = new List<string> ();

		// Each main button pulses under a tween id equal to its own name, which
		// OnClickMainGridButton later kills.
		showpopupsOfMainGrid ();
		// Selecting Lipstick also records it, so eight more distinct categories complete the
		// makeup.
		setDefaultSubGrid ();
	}

	public void OnClickSubGridButton (int index)
	{
		SoundController.SharedController ().PlayButtonSound ();
		// The index is the button's position in the sub grid, and the type comes from the last
		// category tap.
		Sprite sprite=MakeupResourceManager.SharedInstance().getCharacterSprite (selectedMakeupType,index);
		character.ChangeCharacterSprite (selectedMakeupType, sprite);

		if (selectedMakeupType == MakeupCharacter.MakeupType.NECKLACE) {
			HideMainGrid ();
			// Cancelling first means repeated necklace taps restart the 2.5 s wait rather than
			// queue several returns of the grid.
			CancelInvoke ("ShowMainGrid");
			Invoke ("ShowMainGrid", 2.5f);
			// Necklace and hair choices are stored on GameController.
			GameController.SharedInstance().SelectedNecklaceIndex=index;
		} else if(selectedMakeupType == MakeupCharacter.MakeupType.HAIR) {
			GameController.SharedInstance().SelectedHairIndex=index;
		}
	}

	IEnumerator OnMakeupCompleted ()
	{
		yield return new WaitForSeconds (3);
		Transform nextSceneButton = GetComponent <MakeupScene> ().nextSceneButton;
		nextSceneButton.gameObject.SetActive (true);

		Vector3 finalPos = nextSceneButton.position;
		Vector3 startingPos = finalPos;
		// The button starts one world unit left of its placed position, then slides between the
		// two positions forever.
		startingPos.x -= 1;
		nextSceneButton.position = startingPos;
		nextSceneButton.DOMove (finalPos, 1).SetEase (Ease.InOutSine).SetLoops (-1, LoopType.Yoyo);
	}

	public void OnClickMainGridButton (string name)
	{
		SoundController.SharedController ().PlayButtonSound ();
		// Duplicate names are ignored, so repeated taps on one category never add progress.
		if (!progressTrackerList.Contains (name)) {
			progressTrackerList.Add (name);

			if (progressTrackerList.Count >= 9 && !isMakeupAlreadyCompleted) {
				isMakeupAlreadyCompleted = true;
				StartCoroutine (OnMakeupCompleted ());
			}
		}


		SoundController soundController = SoundController.SharedController ();
		switch (name) {
		case "Lipstick":
			selectedMakeupType = MakeupCharacter.MakeupType.LIPSTICK;
			soundController.PlayFX (soundController.DoMyLipsOkay);
			break;
		case "Hair":
			selectedMakeupType = MakeupCharacter.MakeupType.HAIR;
			soundController.PlayFX (soundController.HowMyHairLooking);
			break;
		case "Earrings":
			selectedMakeupType = MakeupCharacter.MakeupType.EARRINGS;	
			soundController.PlayFX (soundController.MyJewlery);
			break;
		case "Eyebrow":
			selectedMakeupType = MakeupCharacter.MakeupType.EYEBROW;				
			break;
		case "EyedownShadow":
			selectedMakeupType = MakeupCharacter.MakeupType.EYE_SHADOW;
			break;
		case "CheekBlusher":
			selectedMakeupType = MakeupCharacter.MakeupType.CHEEK_BLUSHER;
			break;
		case "Eyelash":
			selectedMakeupType = MakeupCharacter.MakeupType.EYE_LASH;
			break;
		case "Lens":
			selectedMakeupType = MakeupCharacter.MakeupType.EYE_LENS;
			soundController.PlayFX (soundController.ColorOfMyEyes);
			break;
		case "Necklace":
			selectedMakeupType = MakeupCharacter.MakeupType.NECKLACE;
			soundController.PlayFX (soundController.MyJewlery);
			break;
		case "Mask":
			selectedMakeupType = MakeupCharacter.MakeupType.MASK;
			soundController.PlayFX (soundController.ILikeToWearAMask);
			break;
		}

		// A name that matches no case leaves the previous type selected.
		Sprite[] selectedSprites = MakeupResourceManager.SharedInstance ().getSubGridSprites (selectedMakeupType);

		// The old buttons are replaced only after the 0.5 s slide-out completes.
		HideSubGrid ().OnComplete (() => {
			changeSubGrid (selectedSprites);
		});

		ShowSubGrid ().SetDelay (0.35f).OnComplete (() => {
			subGridTransform.GetChild (0).GetComponent <ScrollRect> ().velocity = Vector2.down * 2000;
		});

		// Each button is named after its category plus "Button", and that same name is its pulse
		// tween id. This call stops the tapped category's pulse and settles it at scale 1 to show
		// it was visited.
		DOTween.Kill (name + "Button");

		for (int i = 0; i < mainGridContentTransform.childCount; i++) {
			Transform button = mainGridContentTransform.GetChild (i);
			if (button.name == name + "Button") {
				button.DOScale (Vector3.one, 0.5f).SetEase (Ease.OutQuad);
				break;
			}
		}


	}

	void changeSubGrid (Sprite[] subGridSprites)
	{
		for (int i = 0; i < subGridContentTransform.childCount; i++) {
			Destroy (subGridContentTransform.GetChild (i).gameObject);	
		}

		int count = 0;
		foreach (Sprite s in subGridSprites) {
			GameObject subGridButton = Instantiate (SubGridButtonPrefab, Vector3.zero, Quaternion.identity)as GameObject;
			subGridButton.transform.SetParent (subGridContentTransform);
			subGridButton.transform.localScale = Vector3.one;

			subGridButton.GetComponent <Image> ().sprite = s;
			// Copied on each pass, so each listener keeps its own index instead of sharing the
			// final value of count.
			int buttonIndex = count;
			subGridButton.GetComponent <Button> ().onClick.AddListener (() => {
				OnClickSubGridButton (buttonIndex);
			}
			);
			count++;
		}
		subGridContentTransform.GetComponent <RectTransform> ().anchoredPosition = Vector2.zero;

		Vector2 size = subGridContentTransform.GetComponent <RectTransform> ().sizeDelta;
		// Each button takes 105 units plus 50 in all; for example, 6 sprites give a height of 680.
		size.y = (count * 105) + 50;
		subGridContentTransform.GetComponent <RectTransform> ().sizeDelta = size;
	}
		
	void setDefaultSubGrid ()
	{
		OnClickMainGridButton ("Lipstick");
	}

	void showpopupsOfMainGrid ()
	{
		for (int i = 0; i < mainGridContentTransform.childCount; i++) {
			Transform t = mainGridContentTransform.GetChild (i);
			t.DOScale (new Vector3 (1.1f, 1.1f, 1.1f), 1).SetLoops (-1, LoopType.Yoyo).SetEase (Ease.InOutSine).SetId (t.name);
		}
	}


	public Tweener HideSubGrid ()
	{
		// Hidden means 140 units right of the resting anchor (0,0); HideMainGrid moves the main
		// grid 150 units down instead.
		return subGridTransform.GetComponent <RectTransform> ().DOAnchorPos (new Vector2(140, 0), 0.5f).SetEase(Ease.OutQuad);
	}

	public Tweener HideMainGrid ()
	{
		return mainGridTransform.GetComponent <RectTransform>().DOAnchorPos(new Vector2(0,-150),0.5f).SetEase(Ease.OutQuad);
	}

	Tweener ShowSubGrid ()
	{
		return subGridTransform.GetComponent <RectTransform> ().DOAnchorPos (Vector2.zero, 0.5f).SetEase(Ease.InQuad);
	}

	Tweener ShowMainGrid ()
	{
		return mainGridTransform.GetComponent <RectTransform> ().DOAnchorPos (Vector2.zero, 0.5f).SetEase(Ease.InQuad);
	}

}
