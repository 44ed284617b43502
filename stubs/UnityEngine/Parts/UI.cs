// Stand-in for UnityEngine's RectTransform, CanvasGroup, Canvas, UnityEngine.UI and UnityEngine.EventSystems (Unity
// engine is absent): plain state, nothing is laid out or drawn. Slider.value is clamped to [minValue, maxValue];
// setting InputField.text raises onValueChanged when the text changes.
using UnityEngine.Events;

namespace UnityEngine
{
	public class RectTransform : Transform
	{
		Vector2 m_SizeDelta;
		public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
		/// <summary>
		/// The rect here is always centred and exactly sizeDelta in size. Unity derives it from
		/// anchors and pivot as well, so the two agree only for a centred pivot with coinciding
		/// anchors.
		/// </summary>
		public Rect rect => new Rect(-m_SizeDelta.x * 0.5f, -m_SizeDelta.y * 0.5f, m_SizeDelta.x, m_SizeDelta.y);
	}

	public sealed class CanvasGroup : Behaviour
	{
		float m_Alpha = 1f;
		bool m_Interactable = true, m_BlocksRaycasts = true;
		public float alpha { get => m_Alpha; set => m_Alpha = Mathf.Clamp01(value); }
		public bool interactable { get => m_Interactable; set => m_Interactable = value; }
		public bool blocksRaycasts { get => m_BlocksRaycasts; set => m_BlocksRaycasts = value; }
	}

	public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

	public sealed class Canvas : Behaviour
	{
		RenderMode m_RenderMode;
		Camera m_WorldCamera;
		public RenderMode renderMode { get => m_RenderMode; set => m_RenderMode = value; }
		public Camera worldCamera { get => m_WorldCamera; set => m_WorldCamera = value; }
	}
}

namespace UnityEngine.UI
{
	public abstract class Graphic : MonoBehaviour
	{
		[SerializeField] Color m_Color = Color.white;
		public Color color { get => m_Color; set => m_Color = value; }
		public RectTransform rectTransform => GetComponent<RectTransform>();
	}

	public class Text : Graphic
	{
		[SerializeField] string m_Text = "";
		public string text { get => m_Text; set => m_Text = value ?? ""; }
	}

	public class Image : Graphic
	{
		[SerializeField] Sprite m_Sprite;
		[SerializeField] float m_FillAmount = 1f;
		public Sprite sprite { get => m_Sprite; set => m_Sprite = value; }
		public float fillAmount { get => m_FillAmount; set => m_FillAmount = Mathf.Clamp01(value); }
	}

	public class Selectable : MonoBehaviour
	{
		[SerializeField] bool m_Interactable = true;
		public bool interactable { get => m_Interactable; set => m_Interactable = value; }
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEvent { }
		[SerializeField] ButtonClickedEvent m_OnClick = new ButtonClickedEvent();
		public ButtonClickedEvent onClick { get => m_OnClick; set => m_OnClick = value; }
	}

	public class Slider : Selectable
	{
		[SerializeField] float m_MinValue, m_MaxValue = 1f, m_Value;
		public float minValue { get => m_MinValue; set { m_MinValue = value; this.value = m_Value; } }
		public float maxValue { get => m_MaxValue; set { m_MaxValue = value; this.value = m_Value; } }
		public float value { get => m_Value; set => m_Value = Mathf.Clamp(value, m_MinValue, m_MaxValue); }
	}

	public class InputField : Selectable
	{
		public class OnChangeEvent : UnityEvent<string> { }
		public class SubmitEvent : UnityEvent<string> { }
		[SerializeField] string m_Text = "";
		[SerializeField] OnChangeEvent m_OnValueChanged = new OnChangeEvent();
		[SerializeField] SubmitEvent m_OnEndEdit = new SubmitEvent();
		public OnChangeEvent onValueChanged { get => m_OnValueChanged; set => m_OnValueChanged = value; }
		public SubmitEvent onEndEdit { get => m_OnEndEdit; set => m_OnEndEdit = value; }
		public string text
		{
			get => m_Text;
			set
			{
				value = value ?? "";
				if (value == m_Text) return;
				m_Text = value;
				m_OnValueChanged.Invoke(value);
			}
		}
	}

	public class AspectRatioFitter : MonoBehaviour
	{
		[SerializeField] float m_AspectRatio = 1f;
		public float aspectRatio { get => m_AspectRatio; set => m_AspectRatio = value; }
	}
}

namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }
	public interface IPointerClickHandler : IEventSystemHandler { void OnPointerClick(PointerEventData _EventData); }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData _EventData); }
	public class PointerEventData { }
}
