/*
 * Checks how GUIComponent scales a rect from design units to a 1024 by 768 screen, and checks its
 * slide tweens, which advance on Engine.Frame.
 */
using UnityEngine;
using Xunit;
using PivotType = GUIComponent.PivotType;

public class GUIComponentTests : SceneTest {

	/// <summary>
	/// Screen size is static, so each test resets it.
	/// </summary>
	public GUIComponentTests() {
		Screen.width = 1024;
		Screen.height = 768;
	}

	// At the design's aspect ratio a rect scales by the height, 768/1536.
	[Theory]
	[InlineData(PivotType.TOP_LEFT, 300)]
	[InlineData(PivotType.TOP_RIGHT, 300)]
	[InlineData(PivotType.CENTER, 300)]
	[InlineData(PivotType.BOTTOM_LEFT, 300)]
	[InlineData(PivotType.BOTTOM_RIGHT, 300)]
	public void DesignRectScalesToTheScreenPerPivot(PivotType pivot, float top) {
		GUIComponent component = new GUIComponent { pivot = pivot, realRect = new Rect(400, 600, 200, 100) };
		Rect rect = component.rect();
		Assert.Equal((200f, top, 100f, 50f), (rect.x, rect.y, rect.width, rect.height));
	}

	[Fact]
	public void SlideOffscreenTweensOverFramesAndBackJumpsAtTimeZero() {
		GUIComponent component = new GUIComponent { realRect = new Rect(100, 200, 200, 100) };
		component.SlideOffscreen(new Vector2(1, 0), new Vector2(1, 1), 1);
		Engine.Frame(0.5f);
		// Halfway through the one-second tween, x is halfway from the scaled start 50 to 1024: 50
		// + (1024 - 50) × 0.5 = 537.
		Assert.Equal((537f, 100f), (component.rect().x, component.rect().y));
		Engine.Frame(0.5f);
		Assert.Equal((1024f, 100f), (component.rect().x, component.rect().y));
		// Back with time 0 returns to the scaled rect at once.
		component.Back(0);
		Assert.Equal((50f, 100f), (component.rect().x, component.rect().y));
	}
}
