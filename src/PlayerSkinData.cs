/*
 * Creatable asset for one unlockable skin: its shop icon, the ID that PlayerSkin and
 * PlayerSkinController match against, prefab settings, a random weight and a minimum level; Show
 * draws the icon untinted.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(menuName = "Data/PlayerSkin", fileName = "PlayerSkinData01")]
public class PlayerSkinData : UnlockableData {
    public Sprite m_Icon;
    public int m_SkinID;

    [Header("Skin properties")]
        public GameObject m_SkinPrefab;
        public bool m_IsMaterialLocked;
        public Vector3 m_PrefabPositionOffset;

    public int m_RandomWeight;
    public int m_MinLevel;

    public override void Show(Image _Icon) {
        _Icon.color = Color.white;
        _Icon.sprite = m_Icon;
    }
}
