/*
 * Keeps one static reachable controller that creates each screen from Resources prefabs, retires
 * old screens and periodically frees unused assets. Start shows the main menu and schedules asset
 * unloading. Screens navigate by calling an Instantiate method, calling Show on the result and
 * passing themselves to DestroyMe. It also counts mouse-button releases to request full-screen
 * ads, logs capture results from static events, and shares a text with a store link on Android and
 * iPhone.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;


public class GameController : MonoBehaviour
{
		public const float StandardAnimTime = 0.5f;
		/// <summary>
		/// Every 30th mouse-button release (30, 60, 90 and so on) requests a full-screen ad.
		/// </summary>
		const int ShowAdAtClick = 30;
		public const string RATE_APP_URL_IOS = "https://itunes.apple.com/app/idYOUR_APP_ID";
		public const string RATE_APP_URL_ANDROID = "https://play.google.com/store/apps/details?id=YOUR_PACKAGE_ID";
		const string RATE_APP_TEXT = "I’m making great sweetie princess, you can create your princess too,  Get it here: ";

		static GameController sharedInstance;
		/// <summary>
		/// Read by DressingGridManager to reapply the hair and necklace choices; zero-based,
		/// because the resource manager loads file index + 1.
		/// </summary>
		public int SelectedHairIndex;
		public int SelectedNecklaceIndex;
		public CaptureAndSave snapShot;
		int clicksCounter = 0;

		void Awake ()
		{
				sharedInstance = this;
		}

		void Update ()
		{
				if (Input.GetMouseButtonUp (0)) {
						clicksCounter += 1;
						if (clicksCounter % ShowAdAtClick == 0) {
								AdController.SharedInstance ().ShowBestFullscreenAd ();
						}
				}
		}

		public static GameController SharedInstance ()
		{
				return sharedInstance;
		}
	
		// Use this for initialization
		void Start ()
		{
			
				InstantiateMainMenuScene ().Show ();
				// First unload after 10 s, then every 15 s; the method is found by its name
				// string, so renaming unloadAssets stops these calls without an error.
				InvokeRepeating ("unloadAssets", 10, 15);
		}

		/// <summary>
		/// Subscribing here and unsubscribing in OnDisable keeps the static events from calling a
		/// disabled or destroyed controller and avoids a double subscription when it is re-enabled.
		/// </summary>
		void OnEnable ()
		{
				// Subscribe to the CaptureAndSave Eventsnapshot
				CaptureAndSaveEventListener.onError += OnError;
				CaptureAndSaveEventListener.onSuccess += OnSuccess;
		}
	
		void OnDisable ()
		{
				// Unsubscribe to the CaptureAndSave Event
				CaptureAndSaveEventListener.onError -= OnError;
				CaptureAndSaveEventListener.onSuccess -= OnSuccess;
		}
		void OnError (string error)
		{
				Debug.Log ("Error Capturing Screen: " + error);
		}
	
		void OnSuccess (string msg)
		{
				Debug.Log ("Screen Captured Successfully : " + msg);
		}

		public MainMenuScene InstantiateMainMenuScene ()
		{
				MainMenuScene mainMenuSceneReference = Resources.Load<GameObject> ("Scenes/MainMenuScene").GetComponent<MainMenuScene> ();
				MainMenuScene instantiatedMenu = Instantiate (mainMenuSceneReference, Vector3.zero, Quaternion.identity) as MainMenuScene;
				// The prefab's first child must carry a Canvas, which is bound to Camera.main and
				// so needs a camera tagged MainCamera; the caller must still call Show.
				instantiatedMenu.transform.GetChild (0).GetComponent<Canvas> ().worldCamera = Camera.main;

				return instantiatedMenu;
		}

		public CharacterSelectionScene InstantiateCharacterSelectionScene ()
		{
				CharacterSelectionScene characterSelectionSceneReference = Resources.Load<GameObject> ("Scenes/CharacterSelectionScene").GetComponent<CharacterSelectionScene> ();
				CharacterSelectionScene instantiatedScene = Instantiate (characterSelectionSceneReference, Vector3.zero, Quaternion.identity) as CharacterSelectionScene;
				instantiatedScene.transform.GetChild (0).GetComponent<Canvas> ().worldCamera = Camera.main;
				return instantiatedScene;
		}

		public WashingScene InstantiateWashingScene ()
		{
				WashingScene washingSceneReference = Resources.Load<GameObject> ("Scenes/WashingScene").GetComponent<WashingScene> ();
				WashingScene instantiatedScene = Instantiate (washingSceneReference, Vector3.zero, Quaternion.identity) as WashingScene;
				instantiatedScene.transform.GetChild (0).GetComponent<Canvas> ().worldCamera = Camera.main;
				return instantiatedScene;
		}

		public MakeupScene InstantiateMakeupScene ()
		{
				MakeupScene makeupSceneReference = Resources.Load<GameObject> ("Scenes/MakeupScene").GetComponent<MakeupScene> ();
				MakeupScene instantiatedScene = Instantiate (makeupSceneReference, Vector3.zero, Quaternion.identity) as MakeupScene;
				instantiatedScene.transform.GetChild (0).GetComponent<Canvas> ().worldCamera = Camera.main;
				return instantiatedScene;
		}

		public DressingScene InstantiateDressingScene ()
		{
				DressingScene dressingSceneReference = Resources.Load<GameObject> ("Scenes/DressingScene").GetComponent<DressingScene> ();
				DressingScene instantiatedScene = Instantiate (dressingSceneReference, Vector3.zero, Quaternion.identity) as DressingScene;
				instantiatedScene.transform.GetChild (0).GetComponent<Canvas> ().worldCamera = Camera.main;
				return instantiatedScene;
		}

		public void DestroyMe (GameObject go)
		{
				// Deactivating at once hides and stops the screen; it is destroyed a second later,
				// and unused assets are unloaded at 4 s, after it is gone.
				go.SetActive (false);
				Destroy (go, 1);
				Invoke ("unloadAssets", 4);
		}

		public void unloadAssets ()
		{
				Resources.UnloadUnusedAssets ();
		}

		public static void Share ()
		{
				// Only Android and iPhone share; other platforms do nothing.
				switch (Application.platform) {
				case RuntimePlatform.Android :
						ShareBunch.GetInstance ().ShareText (RATE_APP_TEXT + RATE_APP_URL_ANDROID);
						break;

				case RuntimePlatform.IPhonePlayer :
						ShareController.SharedController ().ShowView (RATE_APP_TEXT + RATE_APP_URL_IOS);
						break;
				}
		}
}
