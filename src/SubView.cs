using UnityEngine;

/// <summary>
/// One CanvasGroup drives visibility; the GameObject stays active.
/// </summary>
[RequireComponent(typeof(CanvasGroup))]
public class SubView : MonoBehaviour
{
    #region Fields
    private CanvasGroup m_Canvas;
    #endregion

    #region Unity Callbacks
    /// <summary>
    /// Show or Hide before Awake would find m_Canvas null.
    /// </summary>
    protected virtual void Awake()
    {
        m_Canvas = GetComponent<CanvasGroup>();
    }
    #endregion

    #region public methods
    /// <summary>
    /// Show this view.
    /// </summary>
    public virtual void Show()
    {
        m_Canvas.alpha = 1f;
        // Alpha alone leaves input on; raycasts and interactable control whether the panel takes
        // taps.
        m_Canvas.blocksRaycasts = true;
        m_Canvas.interactable = true;
    }

    /// <summary>
    /// Hide this view.
    /// </summary>
    public virtual void Hide()
    {
        m_Canvas.alpha = 0f;
        // Without this, a hidden panel would still block taps to views behind it.
        m_Canvas.blocksRaycasts = false;
        m_Canvas.interactable = false;
    }

    /// <summary>
    /// Set the visibility of this Object base on an parameter.
    /// </summary>
    /// <param name="_Visible">If set to <c>true</c> this view is visible.</param>
    public void SetVisible(bool _Visible)
    {
        if (_Visible)
            Show();
        else
            Hide();
    }
    #endregion
}
