/*
 * Spawns ball skin prefabs under this object, at most one instance per skin ID, starting with the
 * equipped one and adding any newly chosen skin; each skin then shows or hides itself.
 */
using System.Collections.Generic;
using UnityEngine;

public class BallVisual : MonoBehaviour
{
    private InventoryManager m_InventoryManager;

    int m_CurrentID;

    List<int> m_SpawnedIDs;

    void Awake()
    {
        m_InventoryManager = InventoryManager.Instance;
        m_InventoryManager.OnBallSkinChanged += OnBallSkinChanged;

        m_CurrentID = m_InventoryManager.GetEquippedID(ShopView.EShopCategory.BALL);

        m_SpawnedIDs = new List<int>();

        SetID(m_CurrentID);
    }

    private void OnBallSkinChanged(BallSkinData _Data)
    {
        SetID(_Data);
    }

    void SetID(int _ID)
    {
        SetID(m_InventoryManager.GetBallSkin(_ID));
    }

    void SetID(BallSkinData _Data)
    {
        // Skins already spawned are not added again; existing ones react to the change themselves.
        if (!m_SpawnedIDs.Contains(_Data.ID))
        {
            var _NewSkin = Instantiate(_Data.m_BallSkinPrefab, transform, false);

            _NewSkin.Init(_Data.ID);

            m_SpawnedIDs.Add(_Data.ID);
        }
    }
}
