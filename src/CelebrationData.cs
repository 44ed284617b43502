/*
 * Unlockable asset pairing an icon with a celebration animation. Show puts the icon on an Image
 * and sets its tint to white.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(fileName = "CelebrationData01", menuName = "Data/Celebration")]
public class CelebrationData : UnlockableData
{
    public Sprite m_Icon;
    public CelebrationAnim m_CelebrationAnim;

    public override void Show(Image _Icon)
    {
        _Icon.color = Color.white;
        _Icon.sprite = m_Icon;
    }
}
