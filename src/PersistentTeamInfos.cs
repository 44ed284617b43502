/// <summary>
/// Stores one tournament team's color, skin, name, rank, step and two scores in PersistentVariable
/// fields, so each TeamInfos property reads from and writes to the save store rather than a plain
/// field. Every key is built from the team ID. The rank icon is worked out once, from the saved
/// rank, when the team is created.
/// </summary>
[System.Serializable]
public class PersistentTeamInfos : TeamInfos
{
    public PersistentVariable<int> m_ColorID;
    public PersistentVariable<int> m_SkinID;
    public PersistentVariable<string> m_Name;
    public PersistentVariable<int> m_Rank;
    public PersistentVariable<int> m_Step;
    public PersistentVariable<int> m_LosingScore;
    public PersistentVariable<int> m_PlayerScore;

    public override int ColorID { get { return m_ColorID.Value; } set { m_ColorID.Value = value; } }
    public override int SkinID { get { return m_SkinID.Value; } set { m_SkinID.Value = value; } }
    public override string Name { get { return m_Name.Value; } set { m_Name.Value= value; } }
    public override int Rank { get { return m_Rank.Value; } set { m_Rank.Value = value; } }
    public override int Step { get { return m_Step.Value; } set { m_Step.Value = value; } }
    public int LosingScore { get { return m_LosingScore.Value; } set { m_LosingScore.Value = value; } }
    public int PlayerScore { get { return m_PlayerScore.Value; } set { m_PlayerScore.Value = value; } }

    public PersistentTeamInfos(int _ID)
    {
        m_ID        = _ID;
        // For ID 3 a key reads "tournamentTeam3color", so two instances with the same ID share the
        // same saved values.
        string keyPrefix = "tournamentTeam" + _ID;

        m_ColorID   = new PersistentVariable<int>(keyPrefix + "color", 0);
        m_SkinID    = new PersistentVariable<int>(keyPrefix + "skin", 0);
        m_Name      = new PersistentVariable<string>(keyPrefix + "name", string.Empty);

        m_Rank      = new PersistentVariable<int>(keyPrefix + "rank", 0);
        m_Step      = new PersistentVariable<int>(keyPrefix + "step", 0);

        m_LosingScore = new PersistentVariable<int>(keyPrefix + "losingscore", 0);
        m_PlayerScore= new PersistentVariable<int>(keyPrefix + "playerscore", 0);

        // Reading Rank here loads it from the save store, and RankIcon is set only here, so
        // setting Rank later does not change the icon.
        RankIcon    = SingletonMB<RankingManager>.Instance.DefineRankSprite(Rank);
    }
}
