// The start: the host's part. It builds each scene that the scripts load, from the real scripts with their
// settings as the scenes hold them, and plays one session as a user would, a frame after each step.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Status = TrackableBehaviour.Status;

// Both this and Application.loadedLevelName start empty, so Step builds nothing until an action
// loads a level.
string scene = "";
// Each stays null until Build makes the scene that holds it, and the steps read one only after
// that scene is built.
AudioSource background = null;
TutorialBehaviour tutorial = null;
GameObject credits = null, scope = null;
MainMenuController menu = null;
Animator unlockAnimation = null;
TrackableBehaviour lionTarget = null;
OnFlashButtonPress flash = null;
Screenshot screenshot = null;
KeyboardController keyboard = null;
KeyBase jungleKey = null;
KeySound lionKey = null, owlKey = null;

Console.WriteLine("Prefs and photos in " + Application.persistentDataPath);
// The frame after LoadLevel finds an empty scene; Step then builds LoadingScene and runs its first
// frame before the result is read.
Step("Start the app", () => Application.LoadLevel("LoadingScene"), () => "tutorial shown: " + tutorial.gameObject.activeSelf + ", background track: " + background.clip.name);
// The tutorial steps are skipped when the tutorial object is inactive after that first frame.
if (tutorial.gameObject.activeSelf) {
	// The navigator animator's Step integer reads 0 until something sets it.
	Step("Swipe left", () => Swipe(FingerGestures.SwipeDirection.Left), () => "tutorial page: " + tutorial.navigator.animator.GetInteger("Step"));
	Step("Swipe left", () => Swipe(FingerGestures.SwipeDirection.Left), () => "tutorial page: " + tutorial.navigator.animator.GetInteger("Step"));
	Step("Swipe right", () => Swipe(FingerGestures.SwipeDirection.Right), () => "tutorial page: " + tutorial.navigator.animator.GetInteger("Step"));
	Step("Close the tutorial", tutorial.CloseTutorial, () => "tutorial shown: " + tutorial.gameObject.activeSelf);
}
// scope exists only once ARScene is built, so this result expects the press to have loaded that
// scene.
Step("Press button 1", () => menu.ButtonPressed(1), () => "focus: " + CameraDevice.Instance.focusMode + ", scope shown: " + scope.activeSelf);
Step("Tap the screen", () => Input.touchCount = 1);
Step("Lift the finger", () => Input.touchCount = 0);
// The registered handlers are called at once with the previous and new status, and the scope is
// read after the step's frame.
Step("Point the camera at the lion", () => lionTarget.OnTrackerUpdate(Status.TRACKED),
	() => "playing: " + lionTarget.audio.clip.name + ", new sound shown: " + unlockAnimation.GetBool("NewSound") + ", scope shown: " + scope.activeSelf);
Step("Press the torch button", flash.ChangeTorchMode, () => "torch on: " + CameraDevice.Instance.torchOn);
// With the step's own frame this makes three, after which the screenshot test finds the UI shown
// again and the photo written.
Step("Take a photo", () => { screenshot.TakeScreenshot(); Engine.Frame(); Engine.Frame(); });
// Escape is down only during the step's frame, which clears it, so the scene rebuilt afterwards
// never sees the key.
Step("Press Back", () => Input.PressKey(KeyCode.Escape), () => "background track: " + background.clip.name);
Step("Press button 2", () => menu.ButtonPressed(2));
Step("Press the jungle key", jungleKey.Clicked, () => "playing: " + keyboard.audio.clip.name + " " + keyboard.audio.isPlaying);
// In the world key test, a second click pauses the track that the first click started.
Step("Press the jungle key", jungleKey.Clicked, () => "playing: " + keyboard.audio.clip.name + " " + keyboard.audio.isPlaying);
// The AR tests show that finding the lion target saves Animals_Lion, the pref that lets a Lion key
// under Animals play in the keyboard test.
Step("Press the lion key", () => keyboard.PlayKey(lionKey), () => "lion playing: " + lionKey.audio.isPlaying);
Step("Press the owl key", () => keyboard.PlayKey(owlKey), () => "owl interactable: " + owlKey.GetComponent<Button>().interactable + ", playing: " + owlKey.audio.isPlaying);
// GoBack loads LoadingScene, so Step rebuilds it with new credits that start hidden.
Step("Press Go back", keyboard.GoBack);
Step("Open the credits", () => credits.SetActive(true));
Step("Press Back", () => Input.PressKey(KeyCode.Escape), () => "credits shown: " + credits.activeSelf);
Step("Press Back", () => Input.PressKey(KeyCode.Escape), () => "quit: " + Application.quitRequested);
// GetInt gives 0 for a key that was never set.
Console.WriteLine("Saved prefs: tutorialDone=" + PlayerPrefs.GetInt("tutorialDone") + ", Animals_Lion=" + PlayerPrefs.GetInt("Animals_Lion"));

// One user step, then a frame; a scene that the step loads is built and gets its first frame.
void Step(string what, Action action, Func<string> result = null) {
	Console.WriteLine("> " + what);
	// The frame after a load runs on an emptied scene, and it also drops coroutines whose owner
	// was destroyed and clears pressed keys.
	action();
	Engine.Frame();
	if (Application.loadedLevelName != scene) {
		scene = Application.loadedLevelName;
		// The scene is built only after that frame, so its new scripts get Start in the next one.
		Build(scene);
		Engine.Frame();
		Console.WriteLine("  " + scene + " built");
	}
	if (result != null) {
		Console.WriteLine("  " + result());
	}
}

// Every component of the tutorial object that has an OnSwipe method, private or not, gets the
// gesture.
void Swipe(FingerGestures.SwipeDirection direction) {
	tutorial.gameObject.SendMessage("OnSwipe", new SwipeGesture { Direction = direction });
}

// Each call makes a new GameObject, which joins the scene list as it is constructed.
T Add<T>(string name) where T : Component, new() {
	return new GameObject(name).AddComponent<T>();
}

AudioClip[] Clips(params string[] names) {
	return names.Select(name => new AudioClip { name = name }).ToArray();
}

// The parent makes the key's activeInHierarchy follow the world object, and the key's clip is
// named after the key.
KeySound AddKey(string name, Transform world) {
	KeySound key = Add<KeySound>(name);
	key.transform.parent = world;
	key.gameObject.AddComponent<AudioSource>().clip = Clips(name)[0];
	key.gameObject.AddComponent<Button>();
	return key;
}

void Build(string name) {
	switch (name) {
	case "LoadingScene":
		background = Add<AudioSource>("Background");
		background.gameObject.AddComponent<BackgroundPlayer>().backgrounds = Clips("forest", "sea", "city", "space");
		tutorial = Add<TutorialBehaviour>("Tutorial");
		tutorial.tutorialUnlockString = "tutorialDone";
		tutorial.navigator = tutorial.gameObject.AddComponent<TutorialNavigator>();
		tutorial.navigator.maxPage = 3;
		tutorial.navigator.animator = tutorial.gameObject.AddComponent<Animator>();
		tutorial.navigator.tutorialBehaviourController = tutorial;
		credits = new GameObject("Credits");
		credits.SetActive(false);
		menu = Add<MainMenuController>("Menu");
		menu.buttons = new[] { Add<Button>("ARButton"), Add<Button>("KeyboardButton") };
		menu.scene1 = "ARScene";
		menu.scene2 = "KeyboardScene";
		menu.creditsPanel = credits;
		CloseApplicationOnBackButton back = menu.gameObject.AddComponent<CloseApplicationOnBackButton>();
		back.tutorial = tutorial.gameObject;
		back.credits = credits;
		break;
	case "ARScene":
		GameObject ui = new GameObject("UI");
		flash = Add<OnFlashButtonPress>("TorchButton");
		// Because it sits under the UI object, the torch button's scripts stop running while the
		// screenshot hides that object.
		flash.transform.parent = ui.transform;
		screenshot = Add<Screenshot>("ARCamera");
		screenshot.screenshotsFolder = "Photos";
		screenshot.photoShutterAudio = Clips("shutter")[0];
		screenshot.gameObjectsToHide = new[] { ui };
		screenshot.gameObject.AddComponent<FocusOnTapCamera>();
		screenshot.gameObject.AddComponent<LoadSceneOnBackButton>().sceneToLoad = "LoadingScene";
		scope = new GameObject("Scope");
		Add<ScopeBehaviour>("ScopeController").scope = scope;
		unlockAnimation = Add<Animator>("Unlocker");
		UnlockSoundsController unlocker = unlockAnimation.gameObject.AddComponent<UnlockSoundsController>();
		unlocker.guiAnimator = unlockAnimation;
		unlocker.animatorTrigger = "NewSound";
		lionTarget = Add<TrackableBehaviour>("LionTarget");
		lionTarget.TrackableName = "lion";
		lionTarget.gameObject.AddComponent<AudioSource>().clip = Clips("lion roar")[0];
		// Animals_Lion is the pref the keyboard test reads to unlock the Lion key under Animals.
		lionTarget.gameObject.AddComponent<SoundTrackableEventHandler>().unlockString = "Animals_Lion";
		break;
	case "KeyboardScene":
		keyboard = Add<AudioSource>("Keyboard").gameObject.AddComponent<KeyboardController>();
		keyboard.backgroundClips = Clips("jungle", "farm");
		Image jungleImage = Add<Image>("JungleKey");
		jungleImage.sprite = new Sprite { name = "play" };
		jungleImage.gameObject.AddComponent<Button>();
		jungleKey = jungleImage.gameObject.AddComponent<KeyBase>();
		jungleKey.stop = new Sprite { name = "stop" };
		jungleKey.controller = keyboard;
		Transform animals = new GameObject("Animals").transform;
		lionKey = AddKey("Lion", animals);
		owlKey = AddKey("Owl", animals);
		break;
	}
}
