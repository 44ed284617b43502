/*
 * One ball skin variant that shows itself only while its SkinID matches the equipped ball skin,
 * and that switches its trail on and off when the Ball asks.
 */
using UnityEngine;

[DefaultExecutionOrder(10)]
public class BallSkin : MonoBehaviour
{

    TrailRenderer m_TrailRenderer;

    Ball m_Ball;

    public int SkinID { get; set; }

    public void Init(int _ID = -1)
    {
        // The default of -1 keeps the existing SkinID.
        if (_ID >= 0)
        {
            SkinID = _ID;
        }

        InventoryManager.Instance.OnBallSkinChanged += OnBallSkinChanged;

        m_TrailRenderer = GetComponentInChildren<TrailRenderer>();
        m_Ball = Ball.Instance;
        m_Ball.OnTrailEnable += ActivateTrail;
    }

    private void OnBallSkinChanged(BallSkinData _Data)
    {
        gameObject.SetActive(_Data.SkinID == SkinID);
    }

    public void ActivateTrail(bool _IsActive)
    {
        if (!_IsActive)
        {
            // Clearing the points stops a stale trail from showing when it is enabled again.
            m_TrailRenderer.Clear();
        }
        m_TrailRenderer.enabled = _IsActive;
    }
}
