using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static, as in Unity: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the app anew: an empty scene and prefs in a new folder.
public abstract class SceneTest {

	protected SceneTest() {
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Engine.Restart();
	}

	protected static T Add<T>(string name) where T : Component, new() {
		return new GameObject(name).AddComponent<T>();
	}

	// The menu's tutorial panel: its behaviour, navigator and animator on one object.
	protected static TutorialBehaviour AddTutorial() {
		TutorialBehaviour tutorial = Add<TutorialBehaviour>("Tutorial");
		tutorial.tutorialUnlockString = "tutorialDone";
		tutorial.navigator = tutorial.gameObject.AddComponent<TutorialNavigator>();
		tutorial.navigator.maxPage = 3;
		tutorial.navigator.animator = tutorial.gameObject.AddComponent<Animator>();
		tutorial.navigator.tutorialBehaviourController = tutorial;
		return tutorial;
	}
}
