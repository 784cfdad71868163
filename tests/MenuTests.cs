/*
 * Tests for the menu scene's components, driven through the test engine: `Engine.Frame` runs a
 * frame, `Input.PressKey` queues a key and `Application` records which level loaded, which link
 * opened and whether quit was requested. Each test starts from the `SceneTest` constructor, with
 * an empty scene and prefs in a new folder, so no test sees another's state. The tutorial tests
 * build their panel with `AddTutorial`, whose navigator has 3 pages. Page numbers are read back
 * from the animator's "Step" integer.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : SceneTest {

	[Fact]
	public void BackgroundPlayerNeverRepeatsThePreviousTrack() {
		AudioClip[] clips = { new AudioClip(), new AudioClip(), new AudioClip(), new AudioClip() };
		AudioClip previous = null;
		// On the first pass `previous` is null, so `NotSame` passes trivially; after that, each
		// reload must pick a clip other than the last one.
		for (int load = 0; load < 20; load++) {
			Application.LoadLevel("Menu");
			AudioSource source = Add<AudioSource>("Background");
			source.gameObject.AddComponent<BackgroundPlayer>().backgrounds = clips;
			Engine.Frame();
			Assert.True(source.isPlaying);
			Assert.Contains(source.clip, clips);
			Assert.NotSame(previous, source.clip);
			previous = source.clip;
		}
	}

	[Fact]
	public void BackClosesTheTutorialThenTheCreditsThenQuits() {
		TutorialBehaviour tutorial = AddTutorial();
		GameObject credits = new GameObject("Credits");
		CloseApplicationOnBackButton back = Add<CloseApplicationOnBackButton>("Menu");
		back.tutorial = tutorial.gameObject;
		back.credits = credits;
		// Each Escape is followed by a frame before the check. The tutorial closes first while
		// credits, active since creation, stay open; then credits close; only the third press
		// requests quit.
		Engine.Frame();
		Input.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.False(tutorial.gameObject.activeSelf);
		Assert.True(credits.activeSelf);
		Input.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.False(credits.activeSelf);
		Assert.False(Application.quitRequested);
		Input.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.True(Application.quitRequested);
	}

	[Fact]
	public void MenuButtonsDisableThemselvesAndLoadTheirScene() {
		MainMenuController menu = Add<MainMenuController>("Menu");
		menu.buttons = new[] { Add<Button>("Play"), Add<Button>("Keyboard") };
		menu.scene1 = "ARScene";
		menu.scene2 = "KeyboardScene";
		// Index 3 maps to neither scene, so nothing loads and the buttons stay enabled. Indexes 1
		// and 2 map to `scene1` and `scene2`.
		menu.ButtonPressed(3);
		Assert.Equal("", Application.loadedLevelName);
		Assert.All(menu.buttons, button => Assert.True(button.enabled));
		menu.ButtonPressed(1);
		Assert.Equal("ARScene", Application.loadedLevelName);
		Assert.All(menu.buttons, button => Assert.False(button.enabled));
		// Calling `ButtonPressed` directly still loads even though the buttons are now disabled.
		menu.ButtonPressed(2);
		Assert.Equal("KeyboardScene", Application.loadedLevelName);
	}

	[Fact]
	public void BackAndLinkButtonsLoadTheSceneOrOpenTheLink() {
		Add<LoadSceneOnBackButton>("ARCamera").sceneToLoad = "LoadingScene";
		Engine.Frame();
		Assert.Equal("", Application.loadedLevelName);
		Input.PressKey(KeyCode.Escape);
		Engine.Frame();
		Assert.Equal("LoadingScene", Application.loadedLevelName);
		Add<OnBackButtonPress>("Back").Back("KeyboardScene");
		Assert.Equal("KeyboardScene", Application.loadedLevelName);
		Add<OnButtonPressOpenURL>("Link").OpenURL("about:credits");
		Assert.Equal("about:credits", Application.openedURL);
	}

	[Fact]
	public void TutorialShowsUntilClosedAlsoOnTheNextStart() {
		TutorialBehaviour tutorial = AddTutorial();
		Engine.Frame();
		Assert.True(tutorial.gameObject.activeSelf);
		tutorial.CloseTutorial();
		Assert.False(tutorial.gameObject.activeSelf);
		// Prefs persist because `persistentDataPath` is set only in the constructor, so the closed
		// state is read again after `Restart`.
		Engine.Restart();
		tutorial = AddTutorial();
		Engine.Frame();
		Assert.False(tutorial.gameObject.activeSelf);
	}

	[Fact]
	public void NavigatorStaysWithinItsPagesAndClosesAfterTheLast() {
		TutorialBehaviour tutorial = AddTutorial();
		TutorialNavigator navigator = tutorial.navigator;
		Engine.Frame();
		// Trace: start 1, forward 2, back 1, back stays 1. Page 3 is accepted, while 0 and 4 fall
		// outside 1..3 and are ignored. Forward past 3 closes the tutorial and resets to 1.
		navigator.MoveForward();
		navigator.MoveBack();
		navigator.MoveBack();
		Assert.Equal(1, navigator.animator.GetInteger("Step"));
		navigator.MoveToPage(3);
		navigator.MoveToPage(0);
		navigator.MoveToPage(4);
		Assert.Equal(3, navigator.animator.GetInteger("Step"));
		navigator.MoveForward();
		Assert.False(tutorial.gameObject.activeSelf);
		Assert.Equal(1, navigator.animator.GetInteger("Step"));
		navigator.MoveForward();
		Assert.Equal(2, navigator.animator.GetInteger("Step"));
	}

	[Fact]
	public void RightSwipeGoesBackAnyOtherGoesForward() {
		TutorialBehaviour tutorial = AddTutorial();
		Engine.Frame();
		// Left goes from 1 to 2 and Up from 2 to 3, then Right goes back to 2.
		tutorial.gameObject.SendMessage("OnSwipe", new SwipeGesture { Direction = FingerGestures.SwipeDirection.Left });
		tutorial.gameObject.SendMessage("OnSwipe", new SwipeGesture { Direction = FingerGestures.SwipeDirection.Up });
		Assert.Equal(3, tutorial.navigator.animator.GetInteger("Step"));
		tutorial.gameObject.SendMessage("OnSwipe", new SwipeGesture { Direction = FingerGestures.SwipeDirection.Right });
		Assert.Equal(2, tutorial.navigator.animator.GetInteger("Step"));
	}
}
