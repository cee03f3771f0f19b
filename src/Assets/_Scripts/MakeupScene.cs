/*
 * Runs the makeup screen's frame: a black cover that fades out, a home button that pops in, a
 * banner ad while enabled, and exits to the main menu or the dressing scene. MakeupGridManager
 * reveals nextSceneButton.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class MakeupScene : MonoBehaviour
{

	public GameObject MakeupScenePrefab;

	public Transform homeButton;

   	public Image panel;
	public Transform nextSceneButton;


	void Awake ()
	{
		ResetAnimations ();
	}

    void OnEnable ()
    {
        AdController.SharedInstance().ShowAdmobBanner();
    }

    void OnDisable ()
    {
        AdController.SharedInstance().HideAdmobBanner();
    }

	public void Show ()
	{
		SoundController soundController = SoundController.SharedController ();
		soundController.PlayBackgroundMusic (soundController.MakeupBgMusic);

		this.gameObject.SetActive (true);
		ShowAnimations ();
	}

	void ShowAnimations ()
	{
		panel.DOFade (0, 0.5f).SetEase (Ease.Linear).OnComplete (()=> {
			Transform t = GetComponent<MakeupGridManager>().mainGridTransform.GetChild (0);
			// Flicks the category list sideways once the cover is gone.
			t.GetComponent <ScrollRect> ().velocity = Vector2.right*1500;
			Destroy (panel.gameObject);
		});
		// Grows from scale 0, set in ResetAnimations, to 1 after the fade, with an OutBack
		// overshoot.
		homeButton.DOScale (1, 0.5f).SetEase (Ease.OutBack).SetDelay (0.5f);
	}

	public void OnClickMainMenu ()
	{
		SoundController.SharedController ().PlayButtonSound ();
		GameController.SharedInstance ().InstantiateMainMenuScene ().Show ();
		// Destroying this object disables it, so OnDisable hides the banner.
		GameController.SharedInstance ().DestroyMe (this.gameObject);
		AdController.SharedInstance().ShowUnityAd();
	}

	void ResetAnimations ()
	{
		panel.color = Color.black;
		homeButton.localScale = Vector3.zero;
	}

	public void OnClickNextScene ()
	{
		GameController.SharedInstance ().InstantiateDressingScene ().Show ();
		GameController.SharedInstance ().DestroyMe (this.gameObject);
	}
}
