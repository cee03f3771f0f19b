// The scenes and prefabs that the Unity editor would hold, built in code with the editor's field values and wiring.
using System;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Scenes
{
	public static void Register ()
	{
		// Only "Splash" and "GameScene" are loaded by name. The five game screens are prefab
		// recipes under Scenes/ paths. Each is built on the first LoadPrefab of that exact path
		// and then cached, and a path not registered here gives null.
		Engine.RegisterScene ("Splash", () => Obj ("Splash").AddComponent<Splash> ());
		Engine.RegisterScene ("GameScene", GameScene);
		Engine.RegisterPrefab ("Scenes/MainMenuScene", MainMenu);
		Engine.RegisterPrefab ("Scenes/CharacterSelectionScene", CharacterSelection);
		Engine.RegisterPrefab ("Scenes/WashingScene", Washing);
		Engine.RegisterPrefab ("Scenes/MakeupScene", Makeup);
		Engine.RegisterPrefab ("Scenes/DressingScene", Dressing);
	}

	static void GameScene ()
	{
		Obj ("Main Camera").AddComponent<Camera> ().transform.position = new Vector3 (0, 0, -10);
		GameObject game = Obj ("GameController");
		// snapShot gets the CaptureAndSave added to the same GameController object, so both
		// components live on one object.
		game.AddComponent<GameController> ().snapShot = game.AddComponent<CaptureAndSave> ();
		SoundController sound = Obj ("SoundController").AddComponent<SoundController> ();
		// Named matches only fields whose type is exactly AudioClip, so every single-clip field
		// gets a clip named after itself. The AudioClip[] field FeedbackSounds is skipped and is
		// filled by hand on the next line.
		Named (sound, name => new AudioClip (name));
		sound.FeedbackSounds = new [] { new AudioClip ("Feedback1"), new AudioClip ("Feedback2"), new AudioClip ("Feedback3") };
		// The three AudioSources are separate children of SoundController, so music, looped sound
		// and one-shot sound each have their own source.
		sound.musicAudioSource = Obj ("MusicSource", sound.transform).AddComponent<AudioSource> ();
		sound.soundAudioSourceLoop = Obj ("SoundLoopSource", sound.transform).AddComponent<AudioSource> ();
		sound.soundAudioSource = Obj ("SoundSource", sound.transform).AddComponent<AudioSource> ();
		Obj ("AdController").AddComponent<AdController> ();
		Obj ("ShareController").AddComponent<ShareController> ();
		Obj ("NotificationsController").AddComponent<NotificationsController> ();
	}

	static GameObject MainMenu ()
	{
		MainMenuScene menu = Obj ("MainMenuScene").AddComponent<MainMenuScene> ();
		Transform canvas = Canvas (menu);
		menu.logo = Btn ("Logo", canvas, menu.OnClickTitle);
		menu.playButton = Btn ("Play", canvas, menu.OnClickPlay);
		menu.moreFunButton = Btn ("MoreFun", canvas, menu.OnClickMoreFun);
		menu.rateUsButton = Btn ("RateUs", canvas, menu.OnClickRateUs);
		// Sound and Music are Toggles: the handler gets the toggle's transform, and the new on/off
		// value is dropped by the Toggle helper.
		menu.soundButton = Toggle ("Sound", canvas, menu.OnClickSound);
		menu.musicButton = Toggle ("Music", canvas, menu.OnClickMusic);
		menu.shareButton = Btn ("Share", canvas, menu.OnClickShare);
		menu.panel = Img ("Panel", canvas);
		return menu.gameObject;
	}

	static GameObject CharacterSelection ()
	{
		CharacterSelectionScene scene = Obj ("CharacterSelectionScene").AddComponent<CharacterSelectionScene> ();
		Transform canvas = Canvas (scene);
		Btn ("Title", canvas, scene.OnClickTitle);
		scene.text = Img ("WhichCharacterText", canvas);
		// The three buttons Princess1 to Princess3 all drop their transform and call
		// OnClickAnyCharacter the same way.
		scene.characters = Enumerable.Range (1, 3).Select (i => Btn ("Princess" + i, canvas, _ => scene.OnClickAnyCharacter ())).ToArray ();
		scene.panel = Img ("Panel", canvas);
		return scene.gameObject;
	}

	static GameObject Washing ()
	{
		WashingScene scene = Obj ("WashingScene").AddComponent<WashingScene> ();
		Transform canvas = Canvas (scene);
		// Fills every public Sprite field of WashingScene with a sprite named after the field. It
		// must run before eyesImage.sprite is taken from openedEyeSprite below, so that field
		// already holds its placeholder.
		Named (scene, name => new Sprite (name));
		scene.hairDryImage = Img ("HairDry", canvas);
		// Alpha 0 leaves the object active, so Find and Show still reach it, but invisible until a
		// fade raises its alpha.
		scene.hairWetImage = Img ("HairWet", canvas, alpha: 0);
		scene.hairBubblesImage = Img ("HairBubbles", canvas, alpha: 0);
		Image face = Img ("Face", canvas);
		// The drag trigger sits on Face, so the host command `drag Face N` calls OnDragBegin, then
		// OnDrag once a frame for N frames, then OnDragEnd.
		EventTrigger drag = face.gameObject.AddComponent<EventTrigger> ();
		drag.beginDrag.AddListener (scene.OnDragBegin);
		drag.drag.AddListener (scene.OnDrag);
		drag.endDrag.AddListener (scene.OnDragEnd);
		scene.dirtOnFace = Img ("Dirt", face.transform);
		scene.soapOnFace = Img ("SoapFoam", face.transform, alpha: 0);
		scene.shampoOnFace = Img ("ShampooFoam", face.transform, alpha: 0);
		scene.scrubOnFace = Img ("ScrubFoam", face.transform, alpha: 0);
		scene.eyesImage = Img ("Eyes", face.transform);
		scene.eyesImage.sprite = scene.openedEyeSprite;
		scene.eyesDust = Img ("EyesDust", face.transform);
		scene.eyesLotion = Img ("EyesLotion", face.transform);
		// Lotion starts with fillAmount 0, an empty fill.
		scene.eyesLotion.fillAmount = 0;
		scene.eyesCocumber = Img ("Cucumbers", face.transform, alpha: 0);
		// Soap and shampoo drops are three inactive copies each, all with the same name.
		scene.soapSpots = Enumerable.Range (0, 3).Select (i => Img ("SoapDrop", face.transform, false).transform).ToArray ();
		scene.shampoSpots = Enumerable.Range (0, 3).Select (i => Img ("ShampooDrop", face.transform, false).transform).ToArray ();
		// Six active buttons are all named "Pimple", each passing its own transform to
		// OnClickPimple. `tap Pimple 2` picks the second one found depth-first, which is
		// pimpleSpots[1] while all six are active.
		scene.pimpleSpots = Enumerable.Range (0, 6).Select (i => Btn ("Pimple", face.transform, scene.OnClickPimple).transform).ToArray ();
		scene.firstPimpleSpot = scene.pimpleSpots [0];

		scene.showerImage = Btn ("Shower", canvas, _ => scene.OnClickShower ());
		GameObject showerHead = Obj ("ShowerHead", scene.showerImage.transform);
		// The shower's path, particles and audio all sit on the ShowerHead child of the Shower
		// button. OnShowerComplete fires when that path's tween ends.
		scene.showerPath = Path (showerHead, scene.OnShowerComplete);
		scene.showerParticles = showerHead.AddComponent<ParticleSystem> ();
		scene.showerAudioSource = showerHead.AddComponent<AudioSource> ();
		scene.showerAudioSource.clip = new AudioClip ("ShowerSound");
		scene.towelImage = Btn ("Towel", canvas, _ => scene.OnClickTowel ());
		// Unlike the shower, the towel's path is on the towel button itself.
		scene.towelPath = Path (scene.towelImage.gameObject, scene.OnTowelComplete);

		// Seven items over three trays, numbered across trays in this order. For example, Scrubber
		// gets index 3 and Steamer gets index 6.
		string [][] trays = { new [] { "Soap", "Shampoo", "PimpleRemover" }, new [] { "Scrubber", "Cucumber", "Lotion" }, new [] { "Steamer" } };
		scene.cleaningItemsHolders = new RectTransform [3];
		scene.cleaningItems = new Image [7];
		for (int t = 0, item = 0; t < 3; t++)
		{
			// Only Tray1 starts active.
			GameObject tray = Obj ("Tray" + (t + 1), canvas, t == 0);
			// Tray1 sits at x 0 and the other two at x 20, all at y -4.
			tray.transform.position = new Vector3 (t == 0 ? 0 : 20, -4, 0);
			scene.cleaningItemsHolders [t] = (RectTransform)tray.transform;
			foreach (string name in trays [t])
			{
				// Copying the counter into index is required. Otherwise every lambda would capture
				// the shared item variable and, once the loop ends, all seven handlers would call
				// OnClickCleaningItem(7).
				int index = item++;
				scene.cleaningItems [index] = Btn (name, tray.transform, _ => scene.OnClickCleaningItem (index));
			}
		}

		scene.scrubber = Img ("ScrubberSponge", canvas, false).transform;
		scene.handImage = Img ("Hand", canvas, false);
		scene.progressbar = Obj ("ProgressBar", canvas).AddComponent<ProgressBar> ();
		// The progress bar starts active but at zero scale, so it is hidden by its size.
		scene.progressbar.transform.localScale = Vector3.zero;
		scene.progressbar.progressImage = Img ("Fill", scene.progressbar.transform);
		scene.progressbar.particlePosition = Obj ("ParticlePosition", scene.progressbar.transform).transform;
		scene.progressbar.starParticles = Obj ("ProgressStars", canvas, false);
		scene.starParticles = Obj ("Stars", canvas, false);
		scene.starParticles2 = Obj ("Stars2", canvas, false);
		scene.steamer = Obj ("SteamMachine", canvas, false);
		Obj ("Steam", scene.steamer.transform, false);
		scene.homeButton = Btn ("Home", canvas, _ => scene.OnClickMainMenu ()).transform;
		// Next starts inactive, while Home is active from the start.
		scene.nextSceneButton = Btn ("Next", canvas, _ => scene.OnClickNextScene (), false).transform;
		scene.panel = Img ("Panel", canvas);
		return scene.gameObject;
	}

	static GameObject Makeup ()
	{
		MakeupScene scene = Obj ("MakeupScene").AddComponent<MakeupScene> ();
		// The grid manager and resource manager share the scene root object with MakeupScene.
		MakeupGridManager grid = scene.gameObject.AddComponent<MakeupGridManager> ();
		scene.gameObject.AddComponent<MakeupResourceManager> ();
		Transform canvas = Canvas (scene);
		MakeupCharacter character = Obj ("Character", canvas).AddComponent<MakeupCharacter> ();
		// Every character part starts inactive.
		Func<string, Image> part = name => Img (name, character.transform, false);
		character.hairImage = part ("Hair");
		character.lipsImage = part ("Lips");
		character.earringsImage = part ("Earrings");
		character.cheekBlusherImage = part ("CheekBlusher");
		character.necklaceImage = part ("Necklace");
		character.maskImage = part ("Mask");
		character.eyeShadowImage = part ("EyeShadow");
		character.eyeLensImage = part ("EyeLens");
		character.eyeBrowImage = part ("Eyebrow");
		character.eyeLashImage = part ("Eyelash");
		character.particles = Obj ("Particles", character.transform, false);
		grid.character = character;
		grid.mainGridContentTransform = Grid ("MainGrid", canvas);
		// Grid returns Content. Its parent is ScrollView and that one's parent is the object named
		// MainGrid, so this stores the outer grid object.
		grid.mainGridTransform = grid.mainGridContentTransform.parent.parent;
		foreach (string name in new [] { "Lipstick", "Hair", "Earrings", "Eyebrow", "EyedownShadow", "CheekBlusher", "Eyelash", "Lens", "Necklace", "Mask" })
			Btn (name + "Button", grid.mainGridContentTransform, _ => grid.OnClickMainGridButton (name));
		grid.subGridContentTransform = Grid ("SubGrid", canvas);
		grid.subGridTransform = grid.subGridContentTransform.parent.parent;
		// The sub-grid button prefab is built once through Engine.Prefab: it is not woken and is
		// kept out of the scene roots.
		grid.SubGridButtonPrefab = Engine.Prefab (SubGridButton);
		scene.homeButton = Btn ("Home", canvas, _ => scene.OnClickMainMenu ()).transform;
		scene.nextSceneButton = Btn ("Next", canvas, _ => scene.OnClickNextScene (), false).transform;
		scene.panel = Img ("Panel", canvas);
		return scene.gameObject;
	}

	static GameObject Dressing ()
	{
		DressingScene scene = Obj ("DressingScene").AddComponent<DressingScene> ();
		DressingGridManager grid = scene.gameObject.AddComponent<DressingGridManager> ();
		scene.gameObject.AddComponent<DressingResourceManager> ();
		Transform canvas = Canvas (scene);
		DressingCharacter character = Obj ("Character", canvas).AddComponent<DressingCharacter> ();
		// As in washing, Named must run before eyesImage.sprite is taken from openedEyeSprite.
		Named (character, name => new Sprite (name));
		Func<string, Image> part = name => Img (name, character.transform, false);
		character.dressImage = part ("Dress");
		character.shoesImage = part ("Shoes");
		character.bagImage = part ("Bag");
		character.necklaceImage = part ("Necklace");
		character.hairImage = part ("Hair");
		character.maskImage = part ("Mask");
		character.crownImage = part ("Crown");
		character.eyesImage = Img ("Eyes", character.transform);
		character.eyesImage.sprite = character.openedEyeSprite;
		character.particles = Obj ("Particles", character.transform, false);
		grid.character = character;
		scene.character = character.transform;
		scene.frame = Img ("Frame", canvas, false).transform;
		scene.frameParticles = Obj ("FrameParticles", canvas, false);
		grid.mainGridContentTransform = Grid ("MainGrid", canvas);
		grid.mainGridTransform = grid.mainGridContentTransform.parent.parent;
		foreach (string name in new [] { "Bag", "Hair", "Crown", "Dress", "Shoes", "Necklace", "Mask" })
			Btn (name + "Button", grid.mainGridContentTransform, grid.OnClickMainGridButton);
		// Child 3 is the fourth button created in the loop above, DressButton, after Bag, Hair and
		// Crown. The loop must therefore run first.
		grid.DefaultSelectedDressingItem = grid.mainGridContentTransform.GetChild (3);
		grid.subGridContentTransform = Grid ("SubGrid", canvas);
		grid.subGridTransform = grid.subGridContentTransform.parent.parent;
		grid.SubGridButtonPrefab = Engine.Prefab (SubGridButton);
		scene.nextSceneButton = Btn ("Next", canvas, _ => scene.OnClickNextScene (), false).transform;
		// Capture, Replay and Home all start inactive here, unlike Home in the washing and makeup
		// scenes.
		scene.captureButton = Btn ("Capture", canvas, _ => scene.OnClickCapture (), false).transform;
		scene.replayButton = Btn ("Replay", canvas, _ => scene.OnClickReplay (), false).transform;
		scene.homeButton = Btn ("Home", canvas, _ => scene.OnClickMainMenu (), false).transform;
		scene.panel = Img ("Panel", canvas);
		return scene.gameObject;
	}

	static GameObject SubGridButton ()
	{
		// The sub-grid button carries an Image and a Button with no onClick listener attached.
		GameObject button = Obj ("SubGridButton");
		button.AddComponent<Image> ();
		button.AddComponent<Button> ();
		return button;
	}

	static GameObject Obj (string name, Transform parent = null, bool active = true)
	{
		GameObject go = new GameObject (name);
		if (parent != null)
			go.transform.SetParent (parent);
		// The object is parented before it is deactivated, so it is already in its place in the
		// tree when SetActive(false) runs.
		if (!active)
			go.SetActive (false);
		return go;
	}

	static Image Img (string name, Transform parent, bool active = true, float alpha = 1)
	{
		Image image = Obj (name, parent, active).AddComponent<Image> ();
		// The colour is white with the given alpha, so the image only varies in opacity and is
		// never tinted.
		image.color = new Color (1, 1, 1, alpha);
		return image;
	}

	/// <summary>An image with a button whose onClick the editor wired to the handler, given the button's own transform.</summary>
	static Image Btn (string name, Transform parent, Action<RectTransform> onClick, bool active = true)
	{
		Image image = Img (name, parent, active);
		image.gameObject.AddComponent<Button> ().onClick.AddListener (() => onClick ((RectTransform)image.transform));
		return image;
	}

	static Image Toggle (string name, Transform parent, Action<RectTransform> onValueChanged)
	{
		Image image = Img (name, parent);
		// The Toggle's bool is discarded, and the handler gets only the toggle's transform.
		image.gameObject.AddComponent<Toggle> ().onValueChanged.AddListener (on => onValueChanged ((RectTransform)image.transform));
		return image;
	}

	/// <summary>The scene root's first child: the Canvas.</summary>
	static Transform Canvas (Component scene)
	{
		return Obj ("Canvas", scene.transform).AddComponent<Canvas> ().transform;
	}

	/// <summary>A grid: its first child holds the ScrollRect, whose child is the content; returns the content.</summary>
	static Transform Grid (string name, Transform canvas)
	{
		// The hierarchy is NAME, then ScrollView (holding the ScrollRect), then Content.
		GameObject scroll = Obj ("ScrollView", Obj (name, canvas).transform);
		scroll.AddComponent<ScrollRect> ();
		return Obj ("Content", scroll.transform).transform;
	}

	static DOTweenPath Path (GameObject go, Action onComplete)
	{
		DOTweenPath path = go.AddComponent<DOTweenPath> ();
		// onComplete is the UnityEvent that DOTweenPath raises when its tween ends, so the handler
		// runs once per completed path.
		path.onComplete.AddListener (onComplete);
		return path;
	}

	/// <summary>Gives every public field of that type a placeholder named after the field.</summary>
	static void Named<T> (object owner, Func<string, T> placeholder)
	{
		// GetFields() with no flags returns public fields only. The match is on the exact type, so
		// subclasses and arrays are skipped. placeholder is called once per matching field with
		// that field's name.
		foreach (var field in owner.GetType ().GetFields ().Where (f => f.FieldType == typeof (T)))
			field.SetValue (owner, placeholder (field.Name));
	}
}
