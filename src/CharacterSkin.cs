/*
 * Wraps one instantiated character model. It caches the model's renderer, animator, collider and
 * rigidbody, swaps its team material and plays Animator states by name. It also switches the model
 * between animated and ragdoll physics. Initialize fills every cached reference, so it must run
 * before the other members are used.
 */
using UnityEngine;
using UnityEngine.Events;

public class CharacterSkin : MonoBehaviour
{
    private PlayerSkinData      m_SkinData;
    private Vector3             m_InitialPosition;
    private BoxCollider         m_Collider;
    private Rigidbody           m_Rigidbody;
    private Animator            m_Animator;
    private SkinnedMeshRenderer m_MeshRenderer;
    private Material            m_Material;

    public int                  m_MaterialIndex;

    /// <summary>
    /// Starts as an empty handler so it can be invoked with no subscribers.
    /// </summary>
    public UnityAction OnAnimatorReady = () => { };

    /// <summary>
    /// Renderer.materials returns an array, so the slot at m_MaterialIndex is replaced and the
    /// whole array is assigned back. Before Initialize the renderer is null and the setter does
    /// nothing. Skins flagged m_IsMaterialLocked keep their own material.
    /// </summary>
    private Material Material
    {
        set
        {
            if (m_MeshRenderer == null) return;
            if (m_SkinData.m_IsMaterialLocked) return;
            m_Material = value;

            Material[] mats = m_MeshRenderer.materials;
            mats[m_MaterialIndex] = value;

            m_MeshRenderer.materials = mats;
        }
    }

    public void Initialize(Vector3 _InitPos, PlayerSkinData _SkinData)
    {
        m_SkinData          = _SkinData;
        m_MeshRenderer      = GetComponentInChildren<SkinnedMeshRenderer>(true);
        m_Animator          = GetComponentInChildren<Animator>(true);
        m_Collider          = GetComponentInChildren<BoxCollider>(true);
        m_Rigidbody         = GetComponentInChildren<Rigidbody>(true);
        m_InitialPosition   = _InitPos;
    }

    public void SetMaterial(TeamColorData _ColorData)
    {
        Material = _ColorData.m_TeamMat;
    }

    public void Destroy()
    {
        Destroy(gameObject);
    }

    /// <summary>
    /// CharacterSkinController listens to OnAnimatorReady and starts the celebration when it fires.
    /// </summary>
    public void OnAnimatorInitialized()
    {
        OnAnimatorReady();
    }

    public void SetSkinTo(CharacterSkinType _SkinType)
    {
        switch (_SkinType)
        {
            case CharacterSkinType.Shop:
            case CharacterSkinType.Celebration:

                ActiveRagDoll(false);

                this.transform.localPosition = m_InitialPosition;

                m_Collider.enabled = false;
                m_Rigidbody.isKinematic = true;
                m_Animator.enabled = true;
                // Shop and celebration puppets run on unscaled time so they keep moving when
                // Time.timeScale is 0. They update bone transforms only while visible.
                m_Animator.updateMode = AnimatorUpdateMode.UnscaledTime;
                m_Animator.cullingMode = AnimatorCullingMode.CullUpdateTransforms;
                break;

            case CharacterSkinType.InGame:

                ActiveRagDoll(false);

                this.transform.localPosition = m_InitialPosition;

                m_Collider.enabled = false;
                m_Rigidbody.isKinematic = true;
                m_Animator.enabled = true;
                // In-game skins follow scaled time and animate even off screen.
                m_Animator.updateMode = AnimatorUpdateMode.Normal;
                m_Animator.cullingMode = AnimatorCullingMode.AlwaysAnimate;
                break;

            // Ragdoll keeps the current position and hands the bones to physics by disabling the
            // animator and making the rigidbodies non-kinematic.
            case CharacterSkinType.RagDoll:

                ActiveRagDoll(true);

                m_Collider.enabled = true;
                m_Rigidbody.isKinematic = false;
                m_Animator.enabled = false;
                break;
        }
    }

    public void PlayPlayerCelebration()
    {
        CelebrationData data = SingletonMB<InventoryManager>.Instance.GetCelebration();

        PlayAnimation(CelebrationManager.m_Celebrations[data.m_CelebrationAnim]);
    }

    public void PlayAnimation(string _Animation, float _AnimationSpeed = 1.0f)
    {
        if (m_Animator == null)
            return;
        // Speed is set on the whole Animator and carries over to later states until it is set
        // again.
        m_Animator.speed = _AnimationSpeed;
        m_Animator.Play(_Animation);
    }

    private void ActiveRagDoll(bool _IsActive)
    {
        // Only active child rigidbodies are collected, so inactive bones keep their kinematic
        // setting.
        Rigidbody[] lstRb = GetComponentsInChildren<Rigidbody>();

        foreach (Rigidbody rb in lstRb)
            rb.isKinematic = !_IsActive;
    }


}
