/*
 * Keeps the tutorial page between 1 and maxPage and copies it into the animator's Step integer.
 * Going forward from the last page closes the tutorial through TutorialBehaviour, which calls
 * ResetTutorial back here.
 */
using UnityEngine;

public class TutorialNavigator : MonoBehaviour {

	public int maxPage;
	public Animator animator;
	private int activePage = 1;

	public TutorialBehaviour tutorialBehaviourController;

	public void MoveForward() {
		if (activePage < maxPage) {
			activePage++;
			animator.SetInteger("Step", activePage);
		} else {
			tutorialBehaviourController.CloseTutorial();
		}
	}

	public void MoveBack() {
		if (activePage > 1) {
			activePage--;
			animator.SetInteger("Step", activePage);
		} 
	}

	public void MoveToPage(int page) {
		// Pages outside 1 to maxPage, such as 0 or maxPage + 1, are ignored.
		if (page > 0 && page <= maxPage) {
			activePage = page;
			animator.SetInteger("Step", page);
		}
	}

	public void ResetTutorial() {
		activePage = 1;
		animator.SetInteger ("Step", 1);
	}

	void OnSwipe(SwipeGesture gesture){
		// A right swipe goes back a page; a swipe in any other direction goes forward.
		if (gesture.Direction == FingerGestures.SwipeDirection.Right) {
			MoveBack();
		}
		else {
			MoveForward();
		}
	}
}
