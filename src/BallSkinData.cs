/*
 * Shop asset for a ball skin that exposes its unlockable ID as SkinID and shows its icon in a UI
 * image.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(menuName = "Data/BallSkin", fileName = "BallSkinData01")]
public class BallSkinData : UnlockableData
{
    public int SkinID { get; private set; }

    [Header("BallSkin Data")]
    public Sprite m_Icon;
    public BallSkin m_BallSkinPrefab;

    public override void Load()
    {
        base.Load();
        // Runs after base.Load so that ID is already loaded.
        SkinID = ID;
    }

    public override void Show(Image _Icon)
    {
        // White removes any tint so the sprite shows in its own colours.
        _Icon.color = Color.white;
        _Icon.sprite = m_Icon;
    }
}
