// A plain stand-in for Unity's UI: only the members that src/, example/ and tests/ use. Nothing is drawn.
namespace UnityEngine.UI {

	public class Text : Component { public string text; }

	public class Image : Component {
		public Sprite sprite;
		public Color32 color = new Color32(255, 255, 255, 255);
	}

	public class Slider : Component { public float value; }

	public class GridLayoutGroup : Component { public int constraintCount; }
}
