// Stand-in for Unity's UI (UnityEngine.UI): a Button and its Image, with nothing drawn.
namespace UnityEngine.UI {

	public class Image : Behaviour {
		public Sprite sprite;
	}

	public class Button : Behaviour {
		public bool interactable = true;

		// The button's graphic is the Image beside it.
		public Image image { get { return GetComponent<Image>(); } }
	}
}
