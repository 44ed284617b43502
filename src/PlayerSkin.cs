/*
 * Shows one skin mesh of a character only when its ID matches the equipped skin, and keeps that
 * mesh's team material in step with inventory changes. Awake subscribes it to skin and colour
 * events, and IsSkinRefreshed switches those subscriptions on or off.
 */
using UnityEngine;

[DefaultExecutionOrder(10)]
public class PlayerSkin : MonoBehaviour {
    private InventoryManager m_InventoryManager;

    public int m_SkinID; //Id of the skin mesh
    public int m_MaterialIndex; //Index of the team material

    [SerializeField]
    private SkinnedMeshRenderer m_SkinColor;
    private Material m_Material;
    private Animator m_Animator;

    private bool m_IsSkinRefreshed;

    public Animator Animator {
        get => m_Animator;
        set => m_Animator = value;
    }

    public Material Material {
        get => m_Material;
        set {
            m_Material = value;
            // Renderer.materials hands back a copy of the array, so the slot is replaced in the
            // copy and the array written back; m_MaterialIndex must be a valid slot of that
            // renderer.
            var mats = m_SkinColor.materials;
            mats[m_MaterialIndex] = value;
            m_SkinColor.materials = mats;
        }
    }

    public bool IsSkinRefreshed {
        get => m_IsSkinRefreshed;
        set {
            // Acts only on a real change of value, so handlers are never added twice nor removed
            // when absent.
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

    private void Awake() {
        m_InventoryManager = SingletonMB<InventoryManager>.Instance;

        m_Animator = GetComponent<Animator>();
        IsSkinRefreshed = true;

        // A hidden skin stays subscribed, so a later skin change can re-enable it through
        // CheckActivation.
        gameObject.SetActive(m_InventoryManager.GetPlayerSkin().m_SkinID == m_SkinID);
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
        Material = _Newcolor.m_TeamMat;
    }

    private void OnPlayerSkinChanged(PlayerSkinData _Data) {
        CheckActivation(_Data.m_SkinID);
        // Reapplies the stored material so a skin that has just become visible shows the current
        // team colour.
        Material = m_Material;
    }

    public void CheckActivation(int _Index) {
        gameObject.SetActive(_Index == m_SkinID);
    }
}
