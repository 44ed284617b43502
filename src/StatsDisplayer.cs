/*
 * Copies a StatsInfo's counters into four text labels, one value per label.
 */
using UnityEngine;
using UnityEngine.UI;

public class StatsDisplayer : MonoBehaviour {
    #region Fields
    [SerializeField] private Text m_Touchdowns;
    [SerializeField] private Text m_Tackles;
    [SerializeField] private Text m_Yards;
    [SerializeField] private Text m_Dodges;
    #endregion

    #region Public Methods
    public void DisplayStats (StatsInfo _Stats) {
		m_Touchdowns.text	= _Stats.m_TouchDown.ToString();
		m_Tackles.text		= _Stats.m_Tackle.ToString();
		// Yards are rounded to a whole number before display, so 12.6 shows as 13.
		m_Yards.text		= Mathf.RoundToInt(_Stats.m_Yards).ToString();
		m_Dodges.text		= _Stats.m_Dodge.ToString();
	}
	#endregion
}
