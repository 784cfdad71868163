/*
 * Handles main menu buttons: numbers 1 and 2 disable the listed buttons and load scene1 or scene2
 * asynchronously; other numbers do nothing.
 */
using UnityEngine.UI;
using UnityEngine;

public class MainMenuController : MonoBehaviour {

	public Button[] buttons;

	public string scene1;
	public string scene2;

	public GameObject creditsPanel;

	public void ButtonPressed( int number ){
		switch(number){

		case 1:
			DisableButtons();
			Application.LoadLevelAsync(scene1);
			break;
			
		case 2:
			DisableButtons();
			Application.LoadLevelAsync(scene2);
			break;	

		}
	}

	private void DisableButtons(){
		foreach(Button b in buttons){
			// Disabling the Button component stops repeat presses while the scene loads.
			b.enabled=false;
		}
	}

}
