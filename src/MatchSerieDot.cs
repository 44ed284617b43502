/*
 * Shows one match result as a dot. Show picks the background sprite and text color by
 * m_VisualMode, toggles the win and loss icons and the optional cup, chooses the label text and
 * activates the object. The newest entry animates its icon fill with DOTween, ignoring time scale.
 * FadeSuccess later drains the win icon, and SetSize scales from the width captured in Awake.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;


public class MatchSerieDot : MonoBehaviour
{
	#region Base Vars
	[Header("Base binds")]
	public Image m_Background;
	public TextMeshProUGUI m_CenterText;
	#endregion

	#region ColorScheme vars
	[Header("Colors Scheme Options")]
	public EDisplayMode m_VisualMode;
	/// <summary>
	/// Both arrays are indexed by EDisplayMode, so each needs an entry per mode (BLACK 0, YELLOW
	/// 1).
	/// </summary>
	public Sprite[] m_BackgroundSprite;
	public Color[] m_TextColor;
	#endregion

	#region Icon vars
	[Header("Icons")]
	public GameObject m_Cup;
	public Image m_Validated;
	public Image m_Canceled;
	#endregion

	#region Text Vars 
	[Header("Text Options")]
	public string m_BaseText;
	public bool m_ForceText;
	#endregion

	#region Getter / Setter
	private RectTransform m_Rect = null;
    public RectTransform RectTransform
	{
		get
		{
			if(m_Rect == null)
			{
				m_Rect = GetComponent<RectTransform>(); 
			}
			return m_Rect;
		}
	}
	#endregion

	private float m_Size;

	/// <summary>
	/// Holds the last dot whose Awake ran.
	/// </summary>
	public static MatchSerieDot instance;

	#region Functions
    private void Awake()
    {
		instance = this;
		m_Size = RectTransform.sizeDelta.x;
    }

	public void Show(int _MatchNumber, MatchResult _Result, bool _Cup, bool _LatestEntry)
	{
		m_Background.sprite = m_BackgroundSprite[(int)m_VisualMode];
		if(m_CenterText != null)
		{
			m_CenterText.color = m_TextColor[(int)m_VisualMode];
		}
        Debug.Log("输赢如何" + _Result);
        m_Validated	.gameObject.SetActive(_Result == MatchResult.Success);
		if(_Result == MatchResult.Success)
		{
			m_Validated.fillAmount = 1;
		}
		m_Canceled	.gameObject.SetActive(_Result == MatchResult.Defeat);

		if(m_Cup != null)
		{
			m_Cup		.SetActive(_Cup);
		}
		// A draw without a cup shows the match label; m_ForceText shows it for any result.
		if((_Result == MatchResult.Draw && !_Cup) || m_ForceText)
		{
			SetText(_MatchNumber);
		}
		else if(m_CenterText != null)
		{
			m_CenterText.text = string.Empty;
		}
		gameObject	.SetActive(true);

		if(_LatestEntry)
		{
			Image _Result_Displayed = (_Result == MatchResult.Success) ? m_Validated : m_Canceled;
			_Result_Displayed.fillAmount = 0;
			// Fills from 0 to 1 over 0.2 s after a 0.3 s delay; the true argument makes it run on
			// unscaled time.
			_Result_Displayed.DOFillAmount(1, 0.2f).SetDelay(0.3f).SetUpdate(UpdateType.Normal, true);
		}
	}

	public void SetText(int _MatchNumber)
	{
		if(m_CenterText != null)
		{
			// Zero or negative numbers clear the label.
			if(_MatchNumber>0)
			{
				m_CenterText.text = RunTimeLocalization.GetTranslation("Game_Match") + " " + _MatchNumber;
			}
			else
			{
				m_CenterText.text = string.Empty;
			}
		}
	}
	public void Hide()
	{
		gameObject	.SetActive(false);
	}
	public void FadeSuccess(int _MatchNumber)
	{
		SetText(_MatchNumber);

		// Empties the win icon over 0.2 s after a 0.8 s delay, ignoring time scale.
		m_Validated.DOFillAmount(0, 0.2f).SetDelay(0.8f).SetUpdate(UpdateType.Normal, true);
	}
	public void SetSize(ESize _Size)
	{
		Vector2 sizeDelta = new Vector2(m_Size, m_Size);

		// BIG scales both sides by 1.6, for example 50 to 80. NORMAL keeps the captured width for
		// both sides, making the dot square.
		if(_Size == ESize.BIG) sizeDelta *= 1.6f;

		RectTransform.sizeDelta = sizeDelta;
	}
	#endregion

	#region Enum
	public enum EDisplayMode
	{
		BLACK,
		YELLOW
	}
	public enum ESize
	{
		BIG,
		NORMAL
	}
	#endregion
}
