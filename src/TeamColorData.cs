using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Team colour item: the players' material, the dark shade used on the HUD and pitch, and an
/// optional family (opponents never get a colour of the player's family).
/// </summary>
[CreateAssetMenu(menuName = "Data/TeamColor", fileName = "TeamColorData01")]
public class TeamColorData : UnlockableData
{
    [Header("Team Color Data")]
    public Material m_TeamMat;
    public Color m_TeamDarkColor;
    public string m_ColorFamily;

    public override void Show(Image _Icon)
    {
        _Icon.sprite = null;
        _Icon.color = m_TeamDarkColor;
    }
}
