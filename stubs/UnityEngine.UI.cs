// Stand-in for Unity's UI package: the images, texts and buttons that the scripts set. Nothing is
// drawn; the example host's "show" prints them.
namespace UnityEngine.UI {

	public class Image : Behaviour {
		public Sprite sprite;
		public float fillAmount = 1f;
	}

	public class Text : Behaviour {
		public string text = "";
	}

	public struct SpriteState {
		public Sprite pressedSprite;
	}

	public class Button : Behaviour {
		public SpriteState spriteState;

		// There is no event system to move the focus in.
		public void Select () {
		}
	}
}
