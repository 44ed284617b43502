/*
 * Holds a character's child skins and which one is current, and routes material and animator
 * access to that skin. It follows inventory skin and colour changes, keeps the last team material
 * and reapplies it to whichever skin becomes current. ActiveSkin lets callers choose the shown
 * skin, and RefreshSkins switches the children's own inventory tracking on or off.
 */
using UnityEngine;

[DefaultExecutionOrder(10)]
public class PlayerSkinController : MonoBehaviour, Celebration {
    private InventoryManager m_InventoryManager;
    private int m_PlayerSkinIndex;

    [SerializeField]
    private PlayerSkin[] m_PlayerSkins;
    [SerializeField]
    private PlayerSkinData m_SkinData;
    private Material m_Material;

    private bool m_IsSkinRefreshed;

    public bool IsSkinRefreshed {
        get => m_IsSkinRefreshed;
        set {
            if(value && !m_IsSkinRefreshed) {
                m_IsSkinRefreshed = true;
                SubscribeEvents(true);
            }
            else if(!value && m_IsSkinRefreshed) {
                m_IsSkinRefreshed = false;
                SubscribeEvents(false);
            }
        }
    }

    public PlayerSkin PlayerSkin {
        get {
            if(m_PlayerSkins == null) {
                m_PlayerSkins = GetComponentsInChildren<PlayerSkin>(true);
            }
            // The skin ID doubles as the array index, so children must be ordered by ID; e.g. ID 2
            // reads m_PlayerSkins[2].
            return m_PlayerSkins[m_PlayerSkinIndex];
        }
    }

    public Material Material {
        set {
            m_Material = value;
            PlayerSkin.Material = m_Material;
        }
    }

    public Animator Animator {
        get => PlayerSkin.Animator;
        set => PlayerSkin.Animator = value;
    }

    private void Awake() {
        // Replaces any serialized array with the children found in the hierarchy, inactive ones
        // included.
        m_PlayerSkins = GetComponentsInChildren<PlayerSkin>(true);

        m_InventoryManager = SingletonMB<InventoryManager>.Instance;
        IsSkinRefreshed = true;

        // The index is set before the material so the material from Awake lands on the equipped
        // skin.
        m_PlayerSkinIndex = m_InventoryManager.GetPlayerSkin().m_SkinID;

        Material = m_InventoryManager.GetPlayerTeamColor().m_TeamMat;
    }

    private void SubscribeEvents(bool _IsSubscribed) {
        if(_IsSubscribed) {
            m_InventoryManager.OnPlayerSkinChanged += OnPlayerSkinChanged;
            m_InventoryManager.OnTeamColorChanged += OnTeamColorChanged;
        }
        else {
            m_InventoryManager.OnPlayerSkinChanged -= OnPlayerSkinChanged;
            m_InventoryManager.OnTeamColorChanged -= OnTeamColorChanged;
        }
    }

    private void OnTeamColorChanged(TeamColorData _Newcolor) {
        // Only stored here; each PlayerSkin applies the new colour itself, and this value is
        // reapplied to the current skin on the next skin change.
        m_Material = _Newcolor.m_TeamMat;
    }

    private void OnPlayerSkinChanged(PlayerSkinData _SkinData) {
        m_PlayerSkinIndex = _SkinData.m_SkinID;
        Material = m_Material;
    }

    public void PlayAnimation(string _Animation) {
        // Each call plays on the current skin's animator at a random speed between 0.7 and 1.3.
        Animator.speed = Random.Range(0.7f, 1.3f);
        Animator.Play(_Animation);
    }


    public void ActiveSkin(int _Index) {
        m_PlayerSkinIndex = _Index;

        for(int i = 0; i < m_PlayerSkins.Length; i++) {
            // Every child compares the index with its own skin ID, so only the matching skin stays
            // active.
            m_PlayerSkins[i].CheckActivation(_Index);
        }
    }

    public void RefreshSkins(bool _IsRefresh) {
        for(int i = 0; i < m_PlayerSkins.Length; ++i) {
            m_PlayerSkins[i].IsSkinRefreshed = _IsRefresh;
        }
    }
}
