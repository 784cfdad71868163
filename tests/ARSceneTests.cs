/*
 * Drives the AR scene's scripts one by one through Engine.Frame, which runs Start and Update, and
 * through host-side inputs: touchCount, the camera's refused focus modes, tracker status changes
 * and a pause message. Each test then asserts the effect on CameraDevice.Instance, scene objects,
 * written files, prefs or the log. AddTarget wires an unlocker animator and a lion target the way
 * the AR scene holds them and gives them their first frame.
 */
using System.IO;
using UnityEngine;
using Xunit;
using FocusMode = CameraDevice.FocusMode;
using Status = TrackableBehaviour.Status;

public class ARSceneTests : SceneTest {

	[Fact]
	public void FocusIsContinuousWhereGranted() {
		Add<FocusOnTapCamera>("ARCamera");
		Engine.Frame();
		// Continuous focus is granted in the first frame, with no touch.
		Assert.Equal(FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.focusMode);
		Input.touchCount = 1;
		Engine.Frame();
		Assert.Equal(FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.focusMode);
	}

	[Fact]
	public void RefusedFocusFallsBackToTouchUntilResumeGetsIt() {
		CameraDevice.Instance.refusedModes.Add(FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
		FocusOnTapCamera focus = Add<FocusOnTapCamera>("ARCamera");
		Engine.Frame();
		// SetFocusMode records nothing when a mode is refused, so focusMode stays null.
		Assert.Null(CameraDevice.Instance.focusMode);
		Input.touchCount = 1;
		Engine.Frame();
		Assert.Equal(FocusMode.FOCUS_MODE_NORMAL, CameraDevice.Instance.focusMode);
		CameraDevice.Instance.refusedModes.Clear();
		// With the refusal lifted, a resume message regains continuous focus on the next frame.
		focus.gameObject.SendMessage("OnApplicationPause", false);
		Engine.Frame();
		Assert.Equal(FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.focusMode);
	}

	[Fact]
	public void FlashButtonTurnsTheTorchOnThenOff() {
		OnFlashButtonPress flash = Add<OnFlashButtonPress>("Flash");
		flash.ChangeTorchMode();
		Assert.True(CameraDevice.Instance.torchOn);
		flash.ChangeTorchMode();
		Assert.False(CameraDevice.Instance.torchOn);
	}

	[Fact]
	public void ScopeHidesWhileATargetIsTracked() {
		GameObject scope = new GameObject("Scope");
		Add<ScopeBehaviour>("ScopeController").scope = scope;
		TrackableBehaviour target = Add<TrackableBehaviour>("Target");
		// A new target's status is NOT_FOUND, so after the first frame the scope is shown.
		Engine.Frame();
		Assert.True(scope.activeSelf);
		target.OnTrackerUpdate(Status.TRACKED);
		Engine.Frame();
		Assert.False(scope.activeSelf);
		target.OnTrackerUpdate(Status.NOT_FOUND);
		Engine.Frame();
		Assert.True(scope.activeSelf);
	}

	[Fact]
	public void ScreenshotHidesTheUiWritesAPngAndHandsItsPathOn() {
		GameObject ui = new GameObject("UI");
		Screenshot screenshot = Add<Screenshot>("ARCamera");
		screenshot.screenshotsFolder = "Photos";
		screenshot.photoShutterAudio = new AudioClip();
		screenshot.gameObjectsToHide = new[] { ui };
		Engine.Frame();
		screenshot.TakeScreenshot();
		Assert.False(ui.activeSelf);
		// Coroutines step once at the end of each frame, and after three frames the UI is back and
		// the PNG exists.
		Engine.Frame();
		Engine.Frame();
		Engine.Frame();
		Assert.True(ui.activeSelf);
		string photo = Assert.Single(Directory.GetFiles(Path.Combine(Application.persistentDataPath, "Photos")));
		Assert.Matches(@"^\d\d-\d\d-\d{4}_\d\d-\d\d-\d\d\.png$", Path.GetFileName(photo));
		Assert.Equal(new byte[] { 137, 80, 78, 71 }, File.ReadAllBytes(photo)[..4]);
		Assert.Same(screenshot.photoShutterAudio, GameObject.Find("One shot audio").GetComponent<AudioSource>().clip);
		// CallStatic logs the Java call with its arguments, so the photo path appears in that log
		// line.
		Assert.Contains(Debug.logged, line => line.StartsWith("com.dranebex.utilities.ScreenshotHelper.startScreenshotHandling(") && line.Contains(photo));
	}

	// The scene's unlocker and a target whose sound unlocks the key Animals/Lion.
	private static (TrackableBehaviour, AudioSource, Animator) AddTarget(bool spammable = true) {
		Animator animator = Add<Animator>("Unlocker");
		UnlockSoundsController unlocker = animator.gameObject.AddComponent<UnlockSoundsController>();
		unlocker.guiAnimator = animator;
		unlocker.animatorTrigger = "NewSound";
		TrackableBehaviour target = Add<TrackableBehaviour>("LionTarget");
		target.TrackableName = "lion";
		AudioSource sound = target.gameObject.AddComponent<AudioSource>();
		SoundTrackableEventHandler handler = target.gameObject.AddComponent<SoundTrackableEventHandler>();
		handler.unlockString = "Animals_Lion";
		handler.spammable = spammable;
		Engine.Frame();
		return (target, sound, animator);
	}

	[Fact]
	public void FoundTargetPlaysAndUnlocksItsSoundOnce() {
		(TrackableBehaviour target, AudioSource sound, Animator animator) = AddTarget();
		target.OnTrackerUpdate(Status.DETECTED);
		Assert.True(sound.isPlaying);
		Assert.True(animator.GetBool("NewSound"));
		target.OnTrackerUpdate(Status.NOT_FOUND);
		Assert.True(sound.isPlaying);
		Assert.Contains("Trackable lion lost", Debug.logged);
		// Restart drops the in-memory prefs, so this reads the file, and a 1 shows the unlock was
		// saved.
		Engine.Restart();
		(target, sound, animator) = AddTarget();
		Assert.Equal(1, PlayerPrefs.GetInt("Animals_Lion"));
		target.OnTrackerUpdate(Status.EXTENDED_TRACKED);
		Assert.True(sound.isPlaying);
		// The sound is already unlocked, so it still plays but the new animator gets no trigger.
		Assert.False(animator.GetBool("NewSound"));
	}

	/// <summary>
	/// TRACKED plays the sound and one frame moves it to 0.1, then the target is lost and found
	/// again. A spammable handler plays it again, and Play on a playing source resets time to 0;
	/// otherwise the sound runs on at 0.1.
	/// </summary>
	[Theory]
	[InlineData(true, 0f)]
	[InlineData(false, 0.1f)]
	public void FoundAgainRestartsOnlyASpammableSound(bool spammable, float time) {
		(TrackableBehaviour target, AudioSource sound, _) = AddTarget(spammable);
		target.OnTrackerUpdate(Status.TRACKED);
		Engine.Frame();
		target.OnTrackerUpdate(Status.NOT_FOUND);
		target.OnTrackerUpdate(Status.DETECTED);
		Assert.Equal(time, sound.time);
	}
}
