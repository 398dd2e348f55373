// Stand-in for the game engine's UI parts (UnityEngine.UI, UnityEngine.EventSystems,
// UnityEngine.SceneManagement): plain parts that hold what the scripts set. Not the engine.

namespace UnityEngine.UI
{
	public class Graphic : MonoBehaviour
	{
		public Color color = new Color(1f, 1f, 1f, 1f);

		public RectTransform rectTransform { get { return (RectTransform)transform; } }
	}

	public class Text : Graphic
	{
		public string text = string.Empty;
		public Font font;
		public int fontSize = 14;
	}

	public class Image : Graphic
	{
		public Sprite sprite;
		public Sprite overrideSprite;
	}

	public class RawImage : Graphic
	{
		public Texture texture;
	}

	public class Selectable : MonoBehaviour
	{
		public bool interactable = true;
	}

	/// <summary>
	/// Has no onClick event, unlike Unity's Button, so a click means calling the handler method
	/// directly.
	/// </summary>
	public class Button : Selectable
	{
	}

	public class Toggle : Selectable
	{
		public bool isOn;
	}

	public class Slider : Selectable
	{
		/// <summary>
		/// A plain field with no min/max clamp and no change event, unlike Unity's Slider.
		/// </summary>
		public float value;
	}

	public class GridLayoutGroup : MonoBehaviour
	{
		public Vector2 cellSize = new Vector2(100, 100);
		public Vector2 spacing;
	}

	public class CanvasScaler : MonoBehaviour
	{
		public float matchWidthOrHeight;
		public Vector2 referenceResolution = new Vector2(1024, 600);
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
	}

	public interface IPointerDownHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}

	public interface IPointerExitHandler
	{
		void OnPointerExit(PointerEventData eventData);
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		internal static string s_sPendingScene;

		/// <summary>Takes effect at the end of the frame.</summary>
		public static void LoadScene(string sceneName)
		{
			s_sPendingScene = sceneName;
		}
	}
}
