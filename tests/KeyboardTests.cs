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
		Image image = Add<Image>("WorldKey");
		Sprite play = image.sprite = new Sprite();
		image.gameObject.AddComponent<Button>();
		KeyBase key = image.gameObject.AddComponent<KeyBase>();
		key.stop = new Sprite();
		key.controller = controller;
		key.worldNumber = 1;
		Engine.Frame();
		key.Clicked();
		Assert.Same(worlds[1], music.clip);
		Assert.True(music.isPlaying);
		Assert.Same(key.stop, image.sprite);
		key.Clicked();
		Assert.False(music.isPlaying);
		Assert.Same(play, image.sprite);
		key.Clicked();
		Assert.True(music.isPlaying);
		controller.Stop();
		Assert.False(music.isPlaying);
		Assert.Same(play, image.sprite);
		controller.GoBack();
		Assert.Equal("LoadingScene", Application.loadedLevelName);
	}

	[Fact]
	public void OnlyUnlockedKeysPlayAndOneAtATime() {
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
		free.unlockedForFree = true;
		debug.debugMode = true;
		Engine.Frame();
		controller.PlayKey(lion);
		Assert.True(lion.audio.isPlaying);
		controller.PlayKey(owl);
		Assert.False(owl.GetComponent<Button>().interactable);
		Assert.False(owl.audio.isPlaying);
		Assert.True(lion.audio.isPlaying);
		controller.PlayKey(free);
		Assert.False(lion.audio.isPlaying);
		Assert.True(free.audio.isPlaying);
		controller.PlayKey(debug);
		Assert.False(free.audio.isPlaying);
		Assert.True(debug.audio.isPlaying);
	}
}
