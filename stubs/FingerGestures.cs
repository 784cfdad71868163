// Stand-in for FingerGestures: the swipe that its recognizer hands to the scene with SendMessage("OnSwipe", gesture).
public class FingerGestures {

	public enum SwipeDirection {
		Right,
		Left,
		Up,
		Down
	}
}

public class SwipeGesture {
	public FingerGestures.SwipeDirection Direction;
}
