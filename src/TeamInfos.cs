using System;
using UnityEngine;

/// <summary>
/// Wrapper of basic team informations (Randomized, Modified, User)
/// </summary>
public class TeamInfos 
{
    public int m_ID;
    /// <summary>
    /// Name of the team.
    /// </summary>
    public virtual string Name { get; set; }

    /// <summary>
    /// Team Color ID : will be translated in a Data Object
    /// </summary>
    public virtual int ColorID { get; set; } // Team Color ID

    /// <summary>
    /// Skin Color 
    /// </summary>
    public virtual int SkinID { get; set; }  // Skin Color ID

    public virtual int Rank { get; set; }
    public virtual int Step { get; set; }
    public virtual Sprite RankIcon { get; set; }

    /// <summary>
    /// Getter on the corresponding TeamColor Data
    /// </summary>
    public virtual TeamColorData ColorData
    {
        // Resolved through the inventory on every read, so it follows ColorID changes.
        get
        {
            return InventoryManager.Instance.GetTeamColor(ColorID);
        }
    }

    /// <summary>
    /// Getter on the corresponding PlayerSkin Data
    /// </summary>
    public virtual PlayerSkinData SkinData
    {
        get
        {
            return InventoryManager.Instance.GetPlayerSkin(SkinID);
        }
    }

    public override string ToString()
    {
        return "TeamInfo " + m_ID + " of Name " + Name + " [Color " + ColorID + " /Skin " + SkinID + " /Rank " + Rank + " /Step " + Step + "]";
    }

    /// <summary>
    /// Fills the entry from the current player: color, name, skin, rank and rank icon. Step is left
    /// as it was, so bracket progress is kept.
    /// </summary>
    public virtual void LoadPlayerData()
    {
        InventoryManager l_Inventory = InventoryManager.Instance;
        UserInfo l_UserInfo = UserInfo.Instance;
        RankingInfo l_CurrentRank = RankingManager.Instance.CurrentRank();
        ColorID = l_Inventory.GetPlayerTeamColor().ID;
        Name = l_UserInfo.Name;
        SkinID = l_Inventory.GetPlayerSkin().ID;
        Rank = l_CurrentRank.Rank;
        RankIcon = l_CurrentRank.SpriteRank;
    }

    /// <summary>
    /// Rolls every field for a generated rival, deriving its rank from the player's current rank,
    /// and resets Step to 0 so the team starts in round one.
    /// </summary>
    public virtual void LoadRandomData()
    {
        InventoryManager l_Inventory = InventoryManager.Instance;
        RankingInfo l_CurrentRank = RankingManager.Instance.CurrentRank();
        LoadRandomColor();
        SkinID = l_Inventory.GetRandomTeamSkin().ID;
        Rank = RankingManager.Instance.DefineRankTeamB(l_CurrentRank.Rank);
        RankIcon = RankingManager.Instance.DefineRankSprite(Rank);
        Name = RandomizeSuite.RandomizeStringList.instance.GetRandomString(PlayerManager.NamesPool);
        Step = 0;
    }

    /// <summary>
    /// Re-rolls only the color, which lets a clash with the player's color be resolved without
    /// touching the other fields.
    /// </summary>
    public virtual void LoadRandomColor()
    {
        ColorID = InventoryManager.Instance.GetOpponentTeamColor().ID;
    }
}
