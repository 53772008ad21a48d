// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.EventSystems, UnityEngine.SceneManagement namespaces) and RectTransform.
namespace UnityEngine
{
	/// <summary>
	/// In this stub it is a plain Component; in Unity, RectTransform derives from Transform and
	/// takes the place of the object's Transform.
	/// </summary>
	public class RectTransform : Component
	{
		public Vector2 anchorMin, anchorMax, anchoredPosition;
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		public float fillAmount = 1;
	}

	public class InputField : Behaviour
	{
		public Text textComponent;
		string value = "";
		public bool isFocused { get; private set; }

		public string text
		{
			get { return value; }
			set { this.value = value ?? ""; if (textComponent != null) textComponent.text = this.value; }
		}

		public bool IsActive() { return isActiveAndEnabled; }
		public void Select() { isFocused = true; }
		public void ActivateInputField() { isFocused = true; }
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}

	public class ToggleGroup : Behaviour
	{
		public bool allowSwitchOff;
	}
}

// Only named in using directives; a namespace needs a type to exist.
namespace UnityEngine.EventSystems { internal static class Namespace { } }
namespace UnityEngine.SceneManagement { internal static class Namespace { } }
