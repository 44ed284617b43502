using UnityEngine;

/// <summary>
/// Tracks the user's skill while tracking is on: each user touchdown earns a point, each opponent
/// touchdown loses one. Every c_PointsPerLevel points make a level. Kept in PlayerPrefs.
/// </summary>
public class UserSkillTracker : SingletonMB<UserSkillTracker>
{
    #region Attributes
    private const int c_PointsPerLevel = 4;
    private const string c_LevelKey = "UserSkillLevel";
    private const string c_PointKey = "UserSkillPoint";

    private bool m_IsTracking;
    #endregion

    #region Properties
    public int SkillLevel { get { return PlayerPrefs.GetInt(c_LevelKey, 0); } private set { PlayerPrefs.SetInt(c_LevelKey, value); } }
    public int SkillPoint { get { return PlayerPrefs.GetInt(c_PointKey, 0); } private set { PlayerPrefs.SetInt(c_PointKey, value); } }
    #endregion

    #region Unity Callbacks
    private void Awake()
    {
        SingletonMB<Ball>.Instance.OnTouchDown += OnTouchDown;
    }
    #endregion

    public void ActiveTracking(bool _IsActive)
    {
        m_IsTracking = _IsActive;
    }

    /// <summary>
    /// Points run from 0 to c_PointsPerLevel - 1; losing a point at 0 drops a level, down to level 0.
    /// </summary>
    private void OnTouchDown(Team _Team, Player _Scorer)
    {
        if (!m_IsTracking)
            return;

        int _Total = SkillLevel * c_PointsPerLevel + SkillPoint + (_Team == Team.A ? 1 : -1);
        _Total = Mathf.Max(_Total, 0);
        SkillLevel = _Total / c_PointsPerLevel;
        SkillPoint = _Total % c_PointsPerLevel;
    }
}
