/*
 * Spawns and tracks pitch prefabs as child objects. It picks which pitch to show either at random
 * from a serialized list or from the item equipped in the inventory. Awake caches the other
 * manager singletons, subscribes to their events and resolves a starting pitch ID. Every later
 * choice goes through SetID, which looks up the pitch data and instantiates a prefab only when
 * that ID is not yet recorded. Game-phase and team-colour events recolour the pitch base, and a
 * persisted integer index is exposed separately.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class PitchManager : SingletonMB<PitchManager>
{
    private int m_CurrentID;
    /// <summary>
    /// IDs of pitches already instantiated; SetID checks this list before spawning a prefab.
    /// </summary>
    private List<int> m_SpawnedIDs;
    public System.Action<PitchData> OnRandomPitchSelected { get; set; }
    private const string c_PitchIndexPrefKey = "pitchIndex";
    private const int c_DefaultPitchIndex = 0;


    public ESelectionType m_SelectionType;

    public PitchBase m_PitchBase;

    [SerializeField]
    private PitchData[] m_RandomPitches;
    [SerializeField]
    private List<Pitch> m_Pitches;

    //Managers
    private FSMManager m_FsmManager;
    private PlayerManager m_PlayerManager;
    private InventoryManager m_InventoryManager;
    private Managers.GameManager m_GameManager;

    /// <summary>
    /// Static, so every PitchManager reads and writes the same stored value; PitchIndex creates it
    /// lazily under the key and default declared above.
    /// </summary>
    public static PersistentVariable<int> s_PersistentPitchIndex;

    public int PitchIndex
    {
        get
        {
            if (s_PersistentPitchIndex == null)
            {
                s_PersistentPitchIndex = new PersistentVariable<int>(c_PitchIndexPrefKey, c_DefaultPitchIndex);
            }
            return s_PersistentPitchIndex.Value;
        }
        set
        {
            if (s_PersistentPitchIndex == null)
            {
                s_PersistentPitchIndex = new PersistentVariable<int>(c_PitchIndexPrefKey, c_DefaultPitchIndex);
            }
            s_PersistentPitchIndex.Value = value;
        }
    }

    [ContextMenu("Reset Pitch")]
    public void ResetPitch()
    {
        // Writes 0 back through the persistent variable; it can also be run from the inspector's
        // context menu.
        PitchIndex = c_DefaultPitchIndex;
    }

    private void Awake()
    {
        m_FsmManager = SingletonMB<FSMManager>.Instance;
        m_FsmManager.onGamePhaseChanged += OnGamePhaseChanged;
        m_PlayerManager = SingletonMB<PlayerManager>.Instance;
        m_InventoryManager = SingletonMB<InventoryManager>.Instance;
        m_GameManager = SingletonMB<Managers.GameManager>.Instance;

        m_Pitches = new List<Pitch>();

        m_GameManager.OnGameOver += OnGameOver;
        m_InventoryManager.OnTeamColorChanged += OnTeamColorChange;

        // In the default branch m_CurrentID keeps its initial value of 0, so SetID(0) still runs
        // below.
        switch (m_SelectionType)
        {
            case ESelectionType.RANDOM:
                m_CurrentID = RandomPitch().PitchID;
                Debug.Log("Current ID " + m_CurrentID);
                break;

            case ESelectionType.PLAYER_SELECTED:
                // Only player-selected mode follows later equip changes; random mode never
                // subscribes.
                m_InventoryManager.OnPitchChanged += OnPitchChanged;
                m_CurrentID = m_InventoryManager.GetEquippedID(ShopView.EShopCategory.PITCH);
                break;
            default:
                break;
        }
        // Must exist before SetID runs, because SetID reads it.
        m_SpawnedIDs = new List<int>();
        SetID(m_CurrentID);
    }

    private void OnPitchChanged(PitchData _Data)
    {
        SetID(_Data);
    }

    private void OnGameOver(GamePhase _GamePhase)
    {
    }

    PitchData RandomPitch()
    {
        // Random.Range with int arguments excludes the upper bound, so the index runs from 0 to
        // Length - 1; the array needs at least one entry.
        return m_RandomPitches[UnityEngine.Random.Range(0, m_RandomPitches.Length)];
    }

    /// <summary>
    /// Steps to the next index and wraps to 0 past the end of m_RandomPitches, e.g. with 3 entries
    /// index 2 becomes 0.
    /// </summary>
    private int NextUnlockedPitch(int _CurrentIndex)
    {
        int lPitchCount = m_RandomPitches.Length;

        _CurrentIndex++;

        if (_CurrentIndex > lPitchCount - 1)
        {
            _CurrentIndex = 0;
        }

        return _CurrentIndex;
    }

    void OnTeamColorChange(TeamColorData _Newcolor)
    {
        // Only Team A's side is recoloured here; Team B keeps its colour until the next kickoff.
        SetPitchColor(Team.A, _Newcolor.m_TeamDarkColor);
    }

    private void OnGamePhaseChanged(GamePhase _Gamephase)
    {
        switch (_Gamephase)
        {
            case GamePhase.GAME:
                // An equipped ID of -1 means no pitch is equipped, so one the player owns is
                // picked at random and announced through OnRandomPitchSelected.
                if (m_InventoryManager.GetEquippedID(ShopView.EShopCategory.PITCH) == -1)
                {
                    SetRandomPossessedPitch();
                }
                break;

            case GamePhase.KICKOFF:
                SetPitchColor(Team.A, m_PlayerManager.m_TeamAInfos.ColorData.m_TeamDarkColor);
                SetPitchColor(Team.B, m_PlayerManager.m_TeamBInfos.ColorData.m_TeamDarkColor);
                break;
        }
    }

    private void SetRandomPossessedPitch()
    {
        PitchData lRandomPitch = m_InventoryManager.GetRandomPossessedPitch();
        SetID(lRandomPitch.ID);

        if (OnRandomPitchSelected != null)
        {
            OnRandomPitchSelected(lRandomPitch);
        }
    }

    public void SetPitchColor(Team _Team, UnityEngine.Color _ColorTeam)
    {
        m_PitchBase.SetColor(_Team, _ColorTeam);
    }

    private void SetID(int _ID)
    {
        // Resolves the ID through the inventory; a null result sets m_CurrentID to -1 and spawns
        // nothing.
        SetID(m_InventoryManager.GetPitch(_ID));
    }

    private void SetID(PitchData _Data)
    {
        m_CurrentID = (_Data != null) ? _Data.PitchID : -1;

        // A negative ID means there is no data to spawn; IDs already in m_SpawnedIDs are not
        // instantiated again.
        if (m_CurrentID >= 0 && !m_SpawnedIDs.Contains(m_CurrentID))
        {
            // Spawn new pitch
            Pitch lPitch = Instantiate(_Data.m_PitchPrefab, transform, false);
            lPitch.Init(_Data.ID);
            lPitch.DisplayPitch(true);

            // Save spawned pitch
            m_Pitches.Add(lPitch);
            m_SpawnedIDs.Add(_Data.ID);
        }
    }

    Pitch GetPitchFromId(int _Id)
    {
        // Linear search over the spawned pitches; returns null when none matches.
        return m_Pitches.Find(x=> x.PitchID == _Id);
    }
}
