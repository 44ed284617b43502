/*
 * Keeps the player's total XP in a persistent value and turns it into a rank by walking the
 * RankData table, where each entry costs its m_XP. Past the last entry, every further rank costs
 * the last entry's XP and counts as a champion level. After a match, EarnXP compares the rank
 * before and after the gain. On a rank up it grants 10 currency. It then stores the new total
 * through the XP setter, which fires OnRankUp, and passes the comparison to the ranking view.
 */
using Dalmevan.LevelViews;
using Managers;
using UnityEngine;

public class RankingManager : SingletonMB<RankingManager>
{
    public delegate void OnRankUpEvent(int _NewRank);
    public OnRankUpEvent OnRankUp;

    [Header("RANKING")]
    [SerializeField]
    private int m_CurrentTotalXP = 0;
    [SerializeField]
    private int m_CurrentRank = 0;
    public RankData m_RankData;

    private RankingInfo m_Final;
    private RankingView m_RankingView;

    private const int c_DefaultXP = 0;
    private const string c_XPPrefKey = "xp";
    /// <summary>
    /// Created lazily by the XP getter. The setter calls the getter through Rank(XP) before it
    /// writes, so the value exists by then.
    /// </summary>
    public static PersistentVariable<int> s_PersistentXP;

    public GameManager m_GameManager;

    public int XP
    {
        get
        {
            if (s_PersistentXP == null)
            {
                s_PersistentXP = new PersistentVariable<int>(c_XPPrefKey, c_DefaultXP);
            }
            return s_PersistentXP.Value;
        }
        set
        {
            // Ranks are computed from the total before and after the write. OnRankUp receives the
            // new rank index plus one, once, however many ranks were gained: going from rank 2 to
            // rank 4 passes 5.
            RankingInfo lBefore = Rank(XP);
            s_PersistentXP.Value = value;
            RankingInfo lAfter = Rank(XP);

            if (lAfter.Rank > lBefore.Rank)
            {
                if (OnRankUp != null)
                {
                    OnRankUp.Invoke(lAfter.Rank + 1);
                }
            }
        }
    }

    [ContextMenu("Reset XP")]
    public void ResetXP()
    {
        XP = 0;
    }
    [ContextMenu("Become Champion")]
    public void BecomeChampion()
    {
        XP = 2194;
    }

    public static RankingManager instance;

    private void Awake()
    {
        instance = this;

        m_RankingView = RankingView.Instance;
        m_GameManager = GameManager.Instance;
    }

    /// <summary>
    /// Takes the XP gain for this phase from GameManager. Any other phase gains 0 but still goes
    /// through EarnXP, so the view is still called.
    /// </summary>
    public void RefreshXP(GamePhase _Gamephase)
    {
        int lXPGain = 0;

        switch (_Gamephase)
        {
            case GamePhase.SUCCESS:
                lXPGain = m_GameManager.GetXPGain(MatchResult.Success);
                break;
            case GamePhase.FAILURE:
                lXPGain = m_GameManager.GetXPGain(MatchResult.Defeat);
                break;
        }

        EarnXP(lXPGain, true);
    }

    /// <summary>
    /// Used to add XP to player & display earned XP on UI.
    /// You should only call this once per match ! (win, draw or lose but not next phase)
    /// </summary>
    /// <param name="_GainXP">The adding/substracting quantity</param>
    /// <param name="_DisplayPopUp">Need to display the number of xp earned</param>
    public void EarnXP(int _GainXP, bool _DisplayPopUp = false)
    {
        // The rank-up check works from the total before the gain is added, so it must run before
        // XP += _GainXP.
        RankUpInfo lHasRankUp = CheckRankUp(XP, _GainXP);
        // If player has ranked up
        if (lHasRankUp.NbRankUp > 0)
        {
            // Add bonus coins
            UserInfo lUserInfo = SingletonMB<UserInfo>.Instance;

            // A flat bonus of 10 currency, however many ranks were gained at once.
            int lFinalAmount = lUserInfo.Currency + 10;
            lUserInfo.SetCurrencyTo(lFinalAmount, false, false);
        }

        XP += _GainXP;

        m_RankingView.DisplayEarnXp(lHasRankUp, true);
    }

    private RankUpInfo CheckRankUp(int _CurrentXP, int _GainXP)
    {
        // NbRankUp is the difference of the two rank indexes, so a negative gain that drops a rank
        // gives a negative value and no bonus.
        RankUpInfo lRankUpInfo = new RankUpInfo();
        lRankUpInfo.NbXPEarn = _GainXP;
        lRankUpInfo.Current = Rank(_CurrentXP);

        lRankUpInfo.Final = Rank(_CurrentXP + _GainXP);

        lRankUpInfo.NbRankUp = lRankUpInfo.Final.Rank - lRankUpInfo.Current.Rank;

        return lRankUpInfo;
    }
    public RankingInfo CurrentRank()
    {
        return Rank(XP);
    }

    public RankingInfo Rank(int _XP)
    {
        RankingInfo lRankingInfo = new RankingInfo();
        lRankingInfo.Xp = _XP;

        // DefineRank takes Xp by ref and leaves in it the XP remaining inside the reached rank.
        // With entries costing 100, 200 and 300, a total of 350 pays 100 and then 200, cannot pay
        // 300 with 50 left, and gives Rank 2, Xp 50 and XpToReach 300.
        lRankingInfo.Rank = DefineRank(ref lRankingInfo.Xp);

        // Any index at or past the last entry counts as champion. With 8 entries, rank index 9
        // gives ChampionLevel 2, which is also used as the division.
        int lChampionRank = m_RankData.m_Ranks.Length - 1;
        if (lRankingInfo.Rank >= lChampionRank)
        {
            lRankingInfo.RankName = m_RankData.m_Ranks[lChampionRank].m_RankName;
            lRankingInfo.RankStep = Ranks.CHAMPION;
            lRankingInfo.SpriteRank = DefineRankSprite(lChampionRank);
            lRankingInfo.XpToReach = XpToReach(lChampionRank);
            lRankingInfo.RankColor = m_RankData.m_Ranks[lChampionRank].m_RankColor;

            lRankingInfo.ChampionLevel = lRankingInfo.Rank - lChampionRank;
            lRankingInfo.RankDivision = lRankingInfo.ChampionLevel;
        }
        else
        {
            lRankingInfo.RankName = m_RankData.m_Ranks[lRankingInfo.Rank].m_RankName;
            lRankingInfo.RankStep = m_RankData.m_Ranks[lRankingInfo.Rank].m_Rank;
            lRankingInfo.RankDivision = m_RankData.m_Ranks[lRankingInfo.Rank].m_Division;

            lRankingInfo.SpriteRank = DefineRankSprite(lRankingInfo.Rank);
            lRankingInfo.XpToReach = XpToReach(lRankingInfo.Rank);
            lRankingInfo.RankColor = m_RankData.m_Ranks[lRankingInfo.Rank].m_RankColor;
            lRankingInfo.ChampionLevel = 0;
        }


        // Every call overwrites these inspector fields with the stored total XP, not the _XP
        // argument, and with the rank just computed.
        m_CurrentTotalXP = XP;
        m_CurrentRank = lRankingInfo.Rank;

        return lRankingInfo;
    }

    /// <summary>
    /// Indexes past the end of the table are clamped to the last entry, the same way XpToReach
    /// handles them.
    /// </summary>
    public Sprite DefineRankSprite(int _Rank)
    {
        int lRankLength = m_RankData.m_Ranks.Length;

        if (_Rank >= lRankLength)
        {
            return m_RankData.m_Ranks[lRankLength - 1].m_RankVisual;
        }
        else
        {
            return m_RankData.m_Ranks[_Rank].m_RankVisual;
        }
    }

    private int XpToReach(int _Rank)
    {
        int lRankLength = m_RankData.m_Ranks.Length;

        if (_Rank >= lRankLength)
        {
            return m_RankData.m_Ranks[lRankLength - 1].m_XP;
        }
        else
        {
            return m_RankData.m_Ranks[_Rank].m_XP;
        }
    }

    /// <summary>
    /// Walks the table spending XP. Entry i costs m_Ranks[i].m_XP, and each step past the end costs
    /// the last entry's m_XP. It stops when the remaining XP cannot pay the next step, so the
    /// result is the number of steps paid. A negative input returns 0 at once.
    /// </summary>
    private int DefineRank(ref int _XP)
    {
        int lRankLength = m_RankData.m_Ranks.Length;

        int rRank = 0;

        while (_XP >= 0)
        {
            if (rRank < lRankLength)
            {
                if (_XP - m_RankData.m_Ranks[rRank].m_XP < 0)
                {
                    break;
                }
                _XP -= m_RankData.m_Ranks[rRank].m_XP;
            }
            else
            {
                if (_XP - m_RankData.m_Ranks[lRankLength - 1].m_XP < 0)
                {
                    break;
                }
                _XP -= m_RankData.m_Ranks[lRankLength - 1].m_XP;
            }

            rRank++;
        }

        return rRank;
    }
    /// <summary>
    /// The same walk as the ref overload, but on a copy of the XP, for callers that need only the
    /// index.
    /// </summary>
    private int DefineRank(int _XP)
    {
        int lRankLength = m_RankData.m_Ranks.Length;

        int rRank = 0;

        while (_XP >= 0)
        {
            if (rRank < lRankLength)
            {
                if (_XP - m_RankData.m_Ranks[rRank].m_XP < 0)
                {
                    break;
                }
                _XP -= m_RankData.m_Ranks[rRank].m_XP;
            }
            else
            {
                if (_XP - m_RankData.m_Ranks[lRankLength - 1].m_XP < 0)
                {
                    break;
                }
                _XP -= m_RankData.m_Ranks[lRankLength - 1].m_XP;
            }

            rRank++;
        }

        return rRank;
    }

    public int DefineRankTeamB(int _RankTeamA)
    {
        // Random.Range with int bounds excludes the upper bound, so team A at 3 gives 4 or 5. The
        // result is then clamped to the last table index.
        return Mathf.Clamp(Random.Range(_RankTeamA + 1, _RankTeamA + 3), 0, m_RankData.m_Ranks.Length - 1);
    }

    public Ranks GetRank(out int _Division)
    {
        int lRank = DefineRank(XP);

        int lChampionRank = m_RankData.m_Ranks.Length - 1;
        if (lRank >= lChampionRank)
        {
            // The champion division here is the level above the last entry, matching Rank().
            _Division = lRank - lChampionRank;
            return Ranks.CHAMPION;
        }

        _Division = m_RankData.m_Ranks[lRank].m_Division;
        return m_RankData.m_Ranks[lRank].m_Rank;
    }

    public Ranks GetRank(int _RankIndex, out int _Division)
    {
        // The index is 1-based, as OnRankUp sends it: index 1 reads table entry 0.
        int lRank = _RankIndex -1;

        int lChampionRank = m_RankData.m_Ranks.Length - 1;
        if (lRank >= lChampionRank)
        {
            _Division = lRank - lChampionRank;
            return Ranks.CHAMPION;
        }
        Debug.Log("Rank name : " + m_RankData.m_Ranks[lRank].m_RankName);
        _Division = m_RankData.m_Ranks[lRank].m_Division;
        return m_RankData.m_Ranks[lRank].m_Rank;
    }
}
