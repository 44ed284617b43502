/*
 * Pitch asset holding an icon and a prefab. PitchID copies the base ID only after Load runs, and
 * Show puts the icon on an Image with a white tint.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(menuName = "Data/Pitch", fileName = "PitchData01")]
public class PitchData : UnlockableData
{
    public int  PitchID { get; private set; }

    [Header("Pitch Data")]
    public Sprite   m_Icon;
    public Pitch    m_PitchPrefab;

    public override void Load()
    {
        base.Load();
        PitchID = ID;
    }
    public override void Show(Image _Icon)
    {
        _Icon.color = Color.white;
        _Icon.sprite = m_Icon;
    }
}
