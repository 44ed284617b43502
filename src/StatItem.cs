/*
 * UI row that shows a stat name and its value, and renders any negative value as a dash.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatItem : MonoBehaviour
{
    #region Fields
    [SerializeField] private Text m_StatName;
    [SerializeField] private Text m_Value;
    #endregion

    #region Properties
    public string Name {
        get {
            return m_StatName.text;
        }
        set {
            m_StatName.text = value;
        }
    }
    #endregion

    #region Public Methods
    public void SetValue(float _Value) {
        // A valid float shows one decimal, so 3.14 becomes "3.1"; a negative value shows "-".
        m_Value.text = IsStatValid(_Value) ? _Value.ToString("F1") : "-";
    }
    public void SetValue(int _Value) {
        // The int is widened to float for the same non-negative check.
        m_Value.text = IsStatValid(_Value) ? _Value.ToString() : "-";
    }
    #endregion

    #region Private Methods
    private bool IsStatValid(float _Value) {
        return _Value >= 0;
    }
    #endregion
}
