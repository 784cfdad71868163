/* 
Helper for LeanTween, which scales the GUI and provides methods for moving objects from outside the screen.
Also has functionality for expressing the position of objects in terms of anchor points.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// Serializable so it can be set up in the inspector. realRect is in design pixels of a screenWidth
/// x screenHeight layout, and everything is scaled by the real screen height.
/// </summary>
[System.Serializable]
public class GUIComponent{

	public enum PivotType {
		TOP_LEFT, 
		TOP_RIGHT, 
		CENTER, 
		BOTTOM_LEFT, 
		BOTTOM_RIGHT
	}
	public string name;
	public PivotType pivot;
	public float screenWidth=2048;
	public float screenHeight=1536;
	public Rect realRect;
	public GUIStyle style;

	private LTRect ltRect;

	private float relativeHeight;
	private float relativeWidth;
	private float relativeTop;
	private float relativeLeft;

	//function that scales on all resolutions (based on height)
	private void scale(){

		// Width keeps the rect's aspect ratio. Example: a 200x100 design rect on a screen 768 high
		// gives a height of 768*100/1536 = 50 and a width of 100.
		relativeHeight = Screen.height * realRect.height/screenHeight;
		relativeWidth = relativeHeight * (realRect.width/realRect.height);
	}

	private void initializeRect(){
	 	
		scale();

		var height = 0f;
		var width = 0f;
		var width2 = 0f;
		var height2 = 0f;


		switch (pivot) {

		case PivotType.TOP_LEFT:

			// Offsets use the height ratio too, so an element keeps its proportions on any aspect
			// ratio.
			relativeLeft = realRect.x == 0 ? 0 : realRect.x * Screen.height/screenHeight;
			relativeTop = realRect.y == 0 ? 0 : realRect.y * (Screen.height/screenHeight);
			
			break;

		case PivotType.TOP_RIGHT:

			width = screenWidth - realRect.x;

			// Keeps the design distance from the right edge. A rect that touches the right edge
			// snaps to Screen.width - relativeWidth.
			relativeLeft = realRect.x + realRect.width == screenWidth ? Screen.width - relativeWidth : Screen.width - width * (Screen.height/screenHeight);
			relativeTop = realRect.y == 0 ? 0 : realRect.y * (Screen.height/screenHeight);

			break;

		case PivotType.CENTER:

			width = screenWidth/2 - realRect.x;
			height = screenHeight/2 - realRect.y;


			// Keeps the scaled offset from the screen centre. A coordinate of 0 pins that axis to
			// the edge instead.
			relativeLeft = realRect.x == 0 ? 0 : Screen.width/2 - width * (Screen.height/screenHeight);
			relativeTop = realRect.y == 0 ? 0 : Screen.height/2 - height * (Screen.height/screenHeight);

			break;

		case PivotType.BOTTOM_LEFT:

			height = screenHeight-realRect.y;

			relativeTop = realRect.y+realRect.height == screenHeight ? Screen.height - relativeHeight : Screen.height - height * (Screen.height/screenHeight);
			relativeLeft = realRect.x == 0 ? 0 : realRect.x * (Screen.height/screenHeight);

			break;

		case PivotType.BOTTOM_RIGHT:

			width2 = screenWidth - realRect.x;
			height2 = screenHeight - realRect.y;

			width = width == screenWidth ? 0 : width2 * (Screen.height/screenHeight);
			height = height == screenHeight ? 0 : height2 * (Screen.height/screenHeight);

			relativeLeft = Screen.width - width;
			relativeTop = Screen.height - height;

			break;

		}

		// Built once, on first use. Later changes to the screen size or realRect are not picked
		// up.
		ltRect =  new LTRect (relativeLeft, relativeTop, relativeWidth, relativeHeight);
	
	}

	//translate LTRect to normal Rect
	public Rect rect(){
		if (ltRect == null) {
			initializeRect();
		}
		return ltRect.rect;
	}

	//get the lt rect
	public LTRect LTrect(){
		if (ltRect == null) {
			initializeRect();
		}
		return ltRect;
	}

	//move to a specific XY
	public void move(Vector2 to, float time, Hashtable optional = null) {
		if (ltRect == null) {
			initializeRect();
		}
		// A zero time swaps in a new LTRect instead of tweening. Any LTRect obtained earlier from
		// LTrect() no longer follows this component.
		if (time == 0) {
			ltRect = new LTRect (to.x, to.y, ltRect.rect.width, ltRect.rect.height);
			
		} else {
			LeanTween.move (ltRect, to, time, optional);
		}
	}


	//move from somewhere to to a given reference point
	public void SlideOffscreen(Vector2 axis, Vector2 direction, float time, float leftAnchorPoint=0, float topAnchorPoint=0, Hashtable optional  = null) {

		if (ltRect == null) {
			initializeRect();
		}
		//normalize offsets
		if (leftAnchorPoint!=0) {
			// A non-zero anchor becomes an offset from the current position. 0 means no anchor.
			leftAnchorPoint = ltRect.rect.x - leftAnchorPoint;
		}
		if (topAnchorPoint!=0) {
			topAnchorPoint = ltRect.rect.y - topAnchorPoint;
		}

		//get the position of the slide
		Vector2 pos = new Vector2 (	ltRect.rect.x + axis.x* (Screen.width-ltRect.rect.x+leftAnchorPoint) * direction.x, 
		                           	ltRect.rect.y + axis.y * (Screen.height-ltRect.rect.y+topAnchorPoint)* direction.y) ;

		//start the animation
		this.move (pos, time, optional);
	}

	//move back to the original position
	public void Back(float time, Hashtable optional = null){
		// Returns to the position computed at initialization, not to wherever the element was
		// before the last move.
		this.move(new Vector2 (relativeLeft, relativeTop), time, optional);

	}


}
