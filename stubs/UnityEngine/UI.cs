// Stand-in for the Unity engine: the UI classes the scripts use (UnityEngine.UI) and UnityEvent
// (UnityEngine.Events). A host clicks a button with onClick.Invoke().
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
	}
}

namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text = string.Empty;
		public Color color = Color.white;
	}

	public class Image : MonoBehaviour
	{
		public Color color = Color.white;
	}

	public class Slider : MonoBehaviour
	{
		float valueNow;
		public float minValue = 0f, maxValue = 1f;
		public float value
		{
			get { return valueNow; }
			// Setting the value only clamps it into minValue..maxValue, and no change event fires,
			// unlike Unity's onValueChanged.
			set { valueNow = value < minValue ? minValue : value > maxValue ? maxValue : value; }
		}
	}

	public struct ColorBlock
	{
		public Color normalColor;
	}

	public class Button : MonoBehaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public bool interactable = true;
		public ColorBlock colors;
		public bool IsInteractable() { return interactable && enabled; }
	}
}
