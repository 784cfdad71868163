/*
 * Tests the keyboard controller with two kinds of keys. World keys switch, pause and resume the
 * controller's background track and swap their sprite between play and stop. Sound keys sit under
 * a world object and play only when unlocked, one at a time.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class KeyboardTests : SceneTest {

	[Fact]
	public void WorldKeyPlaysPausesAndStopsItsWorldTrack() {
		AudioClip[] worlds = { new AudioClip(), new AudioClip() };
		AudioSource music = Add<AudioSource>("Keyboard");
		KeyboardController controller = music.gameObject.AddComponent<KeyboardController>();
		controller.backgroundClips = worlds;
		Sprite play = new Sprite();
		KeyBase AddKey(int world) {
			Image image = Add<Image>("WorldKey" + world);
			image.sprite = play;
			image.gameObject.AddComponent<Button>();
			KeyBase key = image.gameObject.AddComponent<KeyBase>();
			key.stop = new Sprite();
			key.controller = controller;
			key.worldNumber = world;
			return key;
		}
		KeyBase key = AddKey(1), other = AddKey(0);
		Engine.Frame();
		key.Clicked();
		Assert.Same(worlds[1], music.clip);
		Assert.True(music.isPlaying);
		Assert.Same(key.stop, key.GetComponent<Image>().sprite);
		// One frame of playing moves the track's time to 0.1, and pausing keeps it, so the resume
		// continues from there.
		Engine.Frame();
		key.Clicked();
		Assert.False(music.isPlaying);
		Assert.Same(play, key.GetComponent<Image>().sprite);
		// The next click resumes the track where it paused.
		key.Clicked();
		Assert.True(music.isPlaying);
		Assert.Equal(0.1f, music.time);
		// Another world key takes over and the first one shows play again.
		other.Clicked();
		Assert.Same(worlds[0], music.clip);
		Assert.Same(play, key.GetComponent<Image>().sprite);
		controller.Stop();
		Assert.False(music.isPlaying);
		Assert.Same(play, other.GetComponent<Image>().sprite);
		controller.GoBack();
		Assert.Equal("LoadingScene", Application.loadedLevelName);
	}

	[Fact]
	public void OnlyUnlockedKeysPlayAndOneAtATime() {
		// This pref unlocks the Lion key under Animals; Owl has no pref and stays locked.
		PlayerPrefs.SetInt("Animals_Lion", 1);
		KeyboardController controller = Add<KeyboardController>("Keyboard");
		Transform world = new GameObject("Animals").transform;
		KeySound AddKey(string name) {
			KeySound key = Add<KeySound>(name);
			key.gameObject.AddComponent<AudioSource>();
			key.gameObject.AddComponent<Button>();
			key.transform.parent = world;
			return key;
		}
		KeySound lion = AddKey("Lion"), owl = AddKey("Owl"), free = AddKey("Free"), debug = AddKey("Debug");
		// The free and debug keys play without a pref.
		free.unlockedForFree = true;
		debug.debugMode = true;
		Engine.Frame();
		controller.PlayKey(lion);
		Assert.True(lion.audio.isPlaying);
		controller.PlayKey(owl);
		// A locked key disables its button and leaves the lion playing.
		Assert.False(owl.GetComponent<Button>().interactable);
		Assert.False(owl.audio.isPlaying);
		Assert.True(lion.audio.isPlaying);
		// Each new key stops the one that is playing.
		controller.PlayKey(free);
		Assert.False(lion.audio.isPlaying);
		Assert.True(free.audio.isPlaying);
		controller.PlayKey(debug);
		Assert.False(free.audio.isPlaying);
		Assert.True(debug.audio.isPlaying);
	}
}
