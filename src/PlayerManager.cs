/*
 * Builds and drives the two on-field teams. Start calls Initialize, which loads team A from saved
 * player data and team B from random data, then spawns both rosters from one prefab at the team
 * spawn points, each with a label, skin, controller and move system; SetupPremadeTeams builds them
 * from TeamData assets instead. Every spawned player goes into one list that all later loops and
 * team filters read. After Awake the manager follows game phase changes: it rebuilds team infos at
 * game start and at the main menu, picks opponents at kickoff, shows end-of-match stats and
 * switches collisions.
 */
using System.Collections.Generic;
using RandomizeSuite;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Serialization;
using Dalmevan.LevelViews;

public class PlayerManager : SingletonMB<PlayerManager> {
    /// <summary>
    /// True only when NbMatchPlayed is 2, 3 or 4; with 1 or 5 one of the bounds fails.
    /// DefineOpponentTeamType keeps the current opponents in that range.
    /// </summary>
    private bool IsBetweenGame2And4 =>
        SingletonMB<GameTracker>.Instance.NbMatchPlayed < 5 && SingletonMB<GameTracker>.Instance.NbMatchPlayed > 1;

    public bool IsDisplayingNames { get; set; }

    /// <summary>
    /// Starts as an empty delegate so OnGameStart can invoke it when nothing has subscribed.
    /// </summary>
    public UnityAction OnTeamCreated = () => { };

    /// <summary>
    /// Every spawned player of both teams in creation order; GetPlayersFrom filters it by team, and
    /// the reset, display, scale and collision loops walk all of it.
    /// </summary>
    [SerializeField] private List<Player> m_Players = new List<Player>();

    /// <summary>
    /// Team size for random setup; it also bounds the spawn index, so the team needs at least this
    /// many spawn points.
    /// </summary>
    public int m_NbPlayerA = 6;
    public int m_NbPlayerB = 6;

    [SerializeField] private BallHUD m_BallHUD;

    [Header("GLOBAL")]
    [SerializeField]
    private BehaviourCaracsData m_GlobalBehaviourCaracs;

    /// <summary>
    /// The last Human player created, set by SetHumanPlayer; the SUCCESS and FAILURE phases read
    /// its stats, so a human must have been spawned before them.
    /// </summary>
    private Player m_User;

    [Header("PLAYERS")]
    [SerializeField]
    private GameObject m_PlayerPrefab;
    [SerializeField]
    private bool m_BossTeamActive;

    [Header("LABELS")]
    [SerializeField]
    private StringPool m_Names;
    /// <summary>
    /// Static access to the serialized name pool, read through the singleton instance.
    /// </summary>
    public static StringPool NamesPool => SingletonMB<PlayerManager>.Instance.m_Names;

    // Cached references
    private FSMManager m_FsmManager;
    private InventoryManager m_InventoryManager;
    private MainCamera m_MainCamera;
    private TeamRandomizer m_TeamRandomizer;
    private TeamSpawnManager m_TeamSpawnManager;
    private UserInfo m_UserInfo;
    private TournamentManager m_TournamentManager;

    [Header("TEAM")]
    [SerializeField]
    private TeamData m_TeamA;
    [SerializeField]
    private TeamData m_TeamB;
    private TeamGenerator m_TeamGenerator;

    [HideInInspector] public TeamInfos m_TeamAInfos;

    [HideInInspector] public TeamInfos m_TeamBInfos;

    #region Unity Callbacks

    /// <summary>
    /// Caches singletons and sibling components and subscribes to phase changes; TeamGenerator and
    /// TeamRandomizer must sit on this same GameObject, else GetComponent leaves them null.
    /// </summary>
    private void Awake() {
        m_MainCamera = SingletonMB<MainCamera>.Instance;
        m_FsmManager = SingletonMB<FSMManager>.Instance;
        m_InventoryManager = SingletonMB<InventoryManager>.Instance;
        m_UserInfo = SingletonMB<UserInfo>.Instance;
        m_TournamentManager = SingletonMB<TournamentManager>.Instance;

        m_FsmManager.onGamePhaseChanged += OnGamePhaseChanged;

        m_TeamGenerator = GetComponent<TeamGenerator>();
        m_TeamRandomizer = GetComponent<TeamRandomizer>();
        m_TeamSpawnManager = SingletonMB<TeamSpawnManager>.Instance;
    }

    /// <summary>
    /// While the tournament runs, both teams come from it. Otherwise team A falls back to the
    /// saved player data and team B to random data. Banners and opponent skins are refreshed
    /// before OnTeamCreated fires, so listeners see the final teams.
    /// </summary>
    private void OnGameStart() {
        if (m_TournamentManager.m_State == TournamentManager.EState.PLAYING) {
            m_TeamAInfos = m_TournamentManager.GetPlayerTeam();
            m_TeamBInfos = m_TournamentManager.GetCurrentEnemyTeam();
        } else {
            // Fresh objects replace the previous infos, so the matchless path reloads both teams
            // from scratch.
            m_TeamAInfos = new TeamInfos();
            m_TeamBInfos = new TeamInfos();
            m_TeamAInfos.LoadPlayerData();
            m_TeamBInfos.LoadRandomData();
        }

        SetTeamBanners(m_TeamAInfos, m_TeamBInfos);
        // Only team B skins are reapplied here; team A keeps the skins it already has.
        SetOpponentsSkin();
        OnTeamCreated.Invoke();
    }

    /// <summary>
    ///     Set up two random teams
    /// </summary>
    public void SetupRandomTeams() {
        // Players are spawned first and controllers added afterwards, because AddControllers finds
        // them again through m_Players by team.
        CreateTeam(Team.A, m_NbPlayerA);
        CreateTeam(Team.B, m_NbPlayerB);
        AddControllers(Team.A);
        AddControllers(Team.B);
    }

    /// <summary>
    /// Spawns one player and labels it with the given name in its team's colour; SetHumanPlayer
    /// does nothing unless the type is Human.
    /// </summary>
    private Player CreatePlayer(Team _Team, PlayerType _PlayerType, int _PlayerIndex, string _Name) {
        var currentTeamInfos = _Team == Team.A ? m_TeamAInfos : m_TeamBInfos;

        var player = SetPlayer(_Team, _PlayerType, _PlayerIndex);
        SetHumanPlayer(player);
        SetLabel(player, _Name, currentTeamInfos.ColorData);

        return player;
    }

    private void CreateTeam(Team _Team, int _NbPlayers) {
        RandomizeStringList.instance.GetRandomStrings(NamesPool, _NbPlayers, false);

        for(int i = 0; i < _NbPlayers; i++) {
            // Index 0 is the leader slot: Human for team A, FakeHuman for team B when the boss
            // team is active, else IA, so a plain IA leader of team B gets a random name here
            // rather than the team name.
            var playerType = DefinePlayerType(i, _Team);
            var isLeader = (playerType == PlayerType.Human || playerType == PlayerType.FakeHuman);
            var player = CreatePlayer(_Team, playerType, i, GetName(_Team, isLeader));

            m_Players.Add(player);
        }
    }

    private void AddControllers(Team _Team) {
        var players = GetPlayersFrom(_Team);

        // Each player gets its controller first, then a move system whose character data
        // TeamRandomizer picks from the player's team and type.
        for(var i = 0; i < players.Count; ++i) {
            AddController(players[i]);
            SetMoveSystem(players[i]);
        }
    }

    private void SetMoveSystem(Player _Player) {
        var moveSystem = _Player.transform.GetComponent<MoveSystem>();
        var characterData = m_TeamRandomizer.DefineCharacterData(_Player.Team, _Player.PlayerType);
        moveSystem.Initialize(_Player.PlayerType, characterData);
    }

    /// <summary>
    /// Human players get a PlayerController; every other type, FakeHuman included, gets an
    /// IAController set up with the global caracs and a behaviour that TeamRandomizer picks for the
    /// team.
    /// </summary>
    private void AddController(Player _Player) {
        if(_Player.PlayerType == PlayerType.Human)
            _Player.gameObject.AddComponent(typeof(PlayerController));
        else {
            var iaController = _Player.gameObject.AddComponent(typeof(IAController)) as IAController;
            iaController!.Initialize(m_GlobalBehaviourCaracs, m_TeamRandomizer.DefineIABehaviour(_Player.Team));
        }
    }

    /// <summary>
    /// Same spawn-then-controllers order as SetupRandomTeams, but sizes and controller settings
    /// come from the TeamData assets.
    /// </summary>
    public void SetupPremadeTeams(TeamData _TeamA, TeamData _TeamB) {
        CreateTeam(Team.A, _TeamA);
        CreateTeam(Team.B, _TeamB);
        AddControllers(Team.A, _TeamA);
        AddControllers(Team.B, _TeamB);
    }

    private void CreateTeam(Team _Team, TeamData _TeamData) {
        var playersLenght = _TeamData.Players.Length;

        for(int i = 0; i < playersLenght; i++) {
            // Null slots are skipped while i still advances, so each player keeps its slot's spawn
            // point and type; e.g. Players = [a, null, c] spawns c at spawn 2 as an IA, and a team
            // has a leader only if slot 0 is filled.
            if(_TeamData.Players[i] == null) continue;
            var playerType = DefinePlayerType(i, _Team);
            // This overload names the player through GetName; the PlayerData itself is not used
            // for the label.
            Player player = CreatePlayer(_Team, playerType, i, _TeamData.Players[i]);

            m_Players.Add(player);
        }
    }

    /// <summary>
    /// Pairs each player of the team with the PlayerData it was created from: CreateTeam skips
    /// the null slots, so the players follow the non-null entries in order.
    /// </summary>
    private void AddControllers(Team _Team, TeamData _TeamData) {
        var players = GetPlayersFrom(_Team);
        // Precondition: the team's entries in m_Players match the non-null data one to one, since
        // an extra player of that team would index past the end of playersData.
        var playersData = System.Array.FindAll(_TeamData.Players, data => data != null);

        for(var i = 0; i < players.Count; ++i) {
            AddController(players[i], playersData[i]);
            SetMoveSystem(players[i], playersData[i]);
        }
    }

    /// <summary>
    /// Unlike the string overload, the label name comes from GetName with the slot-0 flag, so even
    /// an IA leader of team B shows the team name.
    /// </summary>
    private Player CreatePlayer(Team _Team, PlayerType _PlayerType, int _PlayerIndex, PlayerData _PlayerData) {
        var currentTeamInfos = _Team == Team.A ? m_TeamAInfos : m_TeamBInfos;

        var player = SetPlayer(_Team, _PlayerType, _PlayerIndex);
        SetHumanPlayer(player);
        SetLabel(player, GetName(_Team, player.IsLeader), currentTeamInfos.ColorData);

        return player;
    }

    /// <summary>
    /// Leaders take the team name from the current infos; everyone else draws from NamesPool on
    /// each call, so repeated calls can return different names.
    /// </summary>
    private string GetName(Team _Team, bool _IsLeader) {
        TeamInfos currentTeamInfos = _Team == Team.A ? m_TeamAInfos : m_TeamBInfos;

        if(_IsLeader)
            return currentTeamInfos.Name;

        return RandomizeStringList.instance.GetRandomString(NamesPool);
    }

    /// <summary>
    /// Reconfigures an already spawned team from new data: it reuses existing components instead of
    /// adding them, and indexes _TeamData.Players directly, so the data needs a non-null entry for
    /// every spawned player of the team.
    /// </summary>
    private void SetTeamControllers(Team _Team, TeamData _TeamData) {
        TeamInfos currentTeamInfos = _Team == Team.A ? m_TeamAInfos : m_TeamBInfos;
        var players = GetPlayersFrom(_Team);

        for(int i = 0; i < players.Count; i++) {
            // Leader here means first in the team's list, which is the slot-0 player when the team
            // was spawned from index 0 upward.
            var isLeader = i == 0;
            SetController(players[i], _TeamData.Players[i]);
            SetMoveSystem(players[i], _TeamData.Players[i]);
            SetLabel(players[i], GetName(_Team, isLeader), currentTeamInfos.ColorData);
        }
    }

    /// <summary>
    /// Needs an IAController already present on non-human players, as added by AddController;
    /// humans keep their PlayerController untouched.
    /// </summary>
    private void SetController(Player _Player, PlayerData _PlayerData) {
        if(_Player.PlayerType != PlayerType.Human)
            _Player.GetComponent<IAController>().Initialize(_PlayerData.m_BehaviourCaracs, _PlayerData.m_Behaviour);
    }

    private void SetMoveSystem(Player _Player, PlayerData _PlayerData) {
        var moveSystem = _Player.transform.GetComponent<MoveSystem>();
        // Movement tuning comes straight from the data instead of from TeamRandomizer.
        var characterData = _PlayerData.m_MoveCaracs;
        moveSystem.Initialize(_Player.PlayerType, characterData);
    }

    private void AddController(Player _Player, PlayerData _PlayerData) {
        if(_Player.PlayerType == PlayerType.Human)
            _Player.gameObject.AddComponent(typeof(PlayerController));
        else {
            var iaController = _Player.gameObject.AddComponent(typeof(IAController)) as IAController;
            iaController!.Initialize(_PlayerData.m_BehaviourCaracs, _PlayerData.m_Behaviour);
        }
    }

    #endregion

    /// <summary>
    /// Runs Initialize after Awake has cached the references it uses.
    /// </summary>
    private void Start() {
        Initialize();
    }

    /// <summary>
    /// True while OnTeamColorChanged is subscribed to InventoryManager; it keeps the handler from
    /// being added twice or removed when absent.
    /// </summary>
    private bool m_RegisterToColorChange;

    /// <summary>
    /// Phases are matched in three independent groups, so one call can run a phase branch and still
    /// set collisions; collisions are off only during TOUCHDOWN and switched back on for any other
    /// phase.
    /// </summary>
    private void OnGamePhaseChanged(GamePhase _Gamephase) {
        if(_Gamephase == GamePhase.GAME) {
            // Colour changes are only followed outside a match. The handler is dropped when GAME
            // starts and added again at MAIN_MENU. The flag keeps it from being added twice.
            if(m_RegisterToColorChange) {
                m_InventoryManager.OnTeamColorChanged -= OnTeamColorChanged;
                m_RegisterToColorChange = false;
            }
            OnGameStart();
        }
        else if(_Gamephase == GamePhase.SUCCESS) {
            // Shows the human's recorded stats on the end view, then hides every player.
            SingletonMB<SuccessView>.Instance.m_StatsDisplayer.DisplayStats(m_User.m_StatsRecorder.m_Stats);
            DisplayPlayers(false);
        }
        else if(_Gamephase == GamePhase.FAILURE) {
            SingletonMB<FailureView>.Instance.m_StatsDisplayer.DisplayStats(m_User.m_StatsRecorder.m_Stats);
            DisplayPlayers(false);
        }

        if(_Gamephase == GamePhase.MAIN_MENU) {
            // Infos are created on first need and reloaded on each return to the menu; only team A
            // skins are reapplied from them here.
            if(m_TeamAInfos == null) m_TeamAInfos = new TeamInfos();
            m_TeamAInfos.LoadPlayerData();

            if(m_TeamBInfos == null) m_TeamBInfos = new TeamInfos();
            m_TeamBInfos.LoadRandomData();

            SetCharactersSkinsTo(Team.A, m_TeamAInfos.ColorData, m_TeamAInfos.SkinData);
            if(!m_RegisterToColorChange) {
                m_InventoryManager.OnTeamColorChanged += OnTeamColorChanged;
                m_RegisterToColorChange = true;
            }
        }
        else if(_Gamephase == GamePhase.KICKOFF) {
            // Opponents are chosen before labels are shown, so names rewritten by
            // SetTeamControllers are what appears at kickoff.
            DefineOpponentTeamType();
            DisplayNames();
        }

        if(_Gamephase == GamePhase.TOUCHDOWN)
            AllowPlayersCollision(false);
        else AllowPlayersCollision(true);
    }

    /// <summary>
    /// Reloads team A data so that the labels of both teams are rewritten with the current colours.
    /// Only the leaders' names are read again; the others keep theirs. _NewColor itself is not read.
    /// </summary>
    private void OnTeamColorChanged(TeamColorData _NewColor) {
        var players = GetPlayers();
        m_TeamAInfos.LoadPlayerData();

        for(var i = 0; i < players.Count; ++i) {
            var currentTeamInfos = players[i].Team == Team.A ? m_TeamAInfos : m_TeamBInfos;
            // Non-leaders keep the text already on their label, read from the TextMeshPro child
            // even when that child is inactive.
            var name = players[i].IsLeader ? GetName(players[i].Team, true) : players[i].m_Label.GetComponentInChildren<TMPro.TextMeshPro>(true).text;
            SetLabel(players[i], name, currentTeamInfos.ColorData);
        }
    }

    /// <summary>
    /// Picks opponents by matches played: 0 or 1 uses easy matchmaking, 2 to 4 keeps the current
    /// team B, and 5 or more uses medium; e.g. NbMatchPlayed 3 returns without change.
    /// </summary>
    public void DefineOpponentTeamType() {
        if(SingletonMB<GameTracker>.Instance.NbMatchPlayed <= 1) {
            m_TeamB = m_TeamGenerator.Matchmaking(MatchmakingType.Rank, true, DifficultyVersion.V1Easy, 99f);
            // Applies the new data to the team B players already on the field; no new players are
            // spawned.
            SetTeamControllers(Team.B, m_TeamB);
        }
        else if(IsBetweenGame2And4) {
            // Teams already loaded : don't change them
            return;
        }
        else {
            VoodooSauce.GetPlayerCohort();
            m_TeamB = m_TeamGenerator.Matchmaking(MatchmakingType.Rank, true, DifficultyVersion.V1Medium, 99f);
            SetTeamControllers(Team.B, m_TeamB);
        }
    }

    /// <summary>
    /// Reuses existing infos objects but reloads them, then spawns random teams; each call adds a
    /// further set of players to m_Players.
    /// </summary>
    public void Initialize() {
        if(m_TeamAInfos == null) m_TeamAInfos = new TeamInfos();
        m_TeamAInfos.LoadPlayerData();

        if(m_TeamBInfos == null) m_TeamBInfos = new TeamInfos();
        m_TeamBInfos.LoadRandomData();

        SetupRandomTeams();
        SetTeamBanners(m_TeamAInfos, m_TeamBInfos);
        DisplayNames();
    }

    public void SetOpponentsSkin() {
        // Resolves team B's colour and skin IDs through the inventory and applies them to every
        // team B player.
        SetCharactersSkinsTo(Team.B, m_InventoryManager.GetTeamColor(m_TeamBInfos.ColorID), m_InventoryManager.GetPlayerSkin(m_TeamBInfos.SkinID));
    }


    private void GetTeamInfos() {
        // Fills team A infos from the equipped colour and skin, the user's name and the current
        // rank.
        m_TeamAInfos.ColorID = m_InventoryManager.GetEquippedID(ShopView.EShopCategory.COLOR);
        m_TeamAInfos.SkinID = m_InventoryManager.GetEquippedID(ShopView.EShopCategory.SKIN);
        m_TeamAInfos.Name = m_UserInfo.Name;
        m_TeamAInfos.Rank = SingletonMB<RankingManager>.Instance.CurrentRank().Rank;
    }

    private void SetTeamBanners(TeamInfos _TeamA, TeamInfos _TeamB) {
        SingletonMB<ProgressionView>.Instance.DisplayBanner(Team.A, _TeamA.RankIcon, _TeamA.Name);
        SingletonMB<ProgressionView>.Instance.DisplayBanner(Team.B, _TeamB.RankIcon, _TeamB.Name);
    }

    private void SetHumanPlayer(Player _User) {
        // Only a Human player is wired to the ball HUD, the camera and stats recording; with
        // several humans the last one created wins.
        if(_User.PlayerType != PlayerType.Human) return;

        m_User = _User;

        m_BallHUD.m_Player = _User;
        m_MainCamera.m_Player = _User;
        AddStatsRecorder(_User, _User.PlayerType);
        // AddStatsRecorder has just added the component to this GameObject, and
        // GetComponentInChildren also searches the object itself, so it is found here.
        _User.m_StatsRecorder = _User.GetComponentInChildren<StatsRecorder>();
    }

    private PlayerType DefinePlayerType(int _Index, Team _Team) {
        // Only index 0 can be non-IA: team A's becomes Human, team B's becomes FakeHuman when
        // m_BossTeamActive is set.
        if(_Index != 0) return PlayerType.IA;
        if(_Team == Team.A) return PlayerType.Human;
        if(m_BossTeamActive) return PlayerType.FakeHuman;

        return PlayerType.IA;
    }

    private Player SetPlayer(Team _Team, PlayerType _PlayerType, int _PlayerIndex) {
        var currentTeamInfos = _Team == Team.A ? m_TeamAInfos : m_TeamBInfos;
        var spawns = m_TeamSpawnManager.Spawns(_Team);
        // _PlayerIndex picks the spawn point, so it must be below the number of spawns for that
        // team.
        var player = Instantiate(m_PlayerPrefab, spawns[_PlayerIndex].transform.position, Quaternion.identity).GetComponent<Player>();

        player.Team = _Team;
        player.PlayerType = _PlayerType;
        // Leadership follows slot 0 whatever the player type.
        player.IsLeader = _PlayerIndex == 0;
        player.SkinController.InitializeCharacterSkin(m_InventoryManager.GetTeamColor(currentTeamInfos.ColorID), m_InventoryManager.GetPlayerSkin(currentTeamInfos.SkinID));
        player.m_SpawnPosition = spawns[_PlayerIndex].transform;

        return player;
    }

    private void SetLabel(Player _Player, string _Name, TeamColorData _Data) {
        _Player.m_Label.SetLabel(_Data, _Name);
        _Player.m_Label.SetLeader(_Player.IsLeader);
        // Names the GameObject as team then name, e.g. Team.A with "Leader" gives "A | Leader".
        _Player.gameObject.name = _Player.Team + " | " + _Name;
    }

    private void AddStatsRecorder(Player _Player, PlayerType _PlayerType) {
        if(_PlayerType == PlayerType.Human)
            _Player.gameObject.AddComponent(typeof(StatsRecorder));
    }

    public List<Player> GetPlayersFrom(Team _Team) {
        // Builds a new filtered list on each call, in m_Players order.
        return m_Players.FindAll(x => x.Team == _Team);
    }

    public void Reset() {
        // Each player is put in Bumped state, respawned, and has its move system reset.
        for(var i = 0; i < m_Players.Count; i++) {
            m_Players[i].State = MoveState.Bumped;
            m_Players[i].Respawn();
            m_Players[i].m_MoveSystem.Reset();
        }
    }

    public void AllowPlayersCollision(bool _IsAllowed) {
        for(int i = 0; i < m_Players.Count; i++) {
            m_Players[i].m_MoveSystem.m_PhysicBody.CollisionActive = _IsAllowed;
        }
    }

    public void AllowPlayersMovement() {
        for(int i = 0; i < m_Players.Count; i++) {
            // Puts every player into Run and turns physics movement on; nothing in this class
            // turns it off again.
            m_Players[i].State = MoveState.Run;
            m_Players[i].m_MoveSystem.m_PhysicBody.MovementActive = true;
        }
    }

    public void DisplayNames() {
        for(int i = 0; i < m_Players.Count; i++) {
            m_Players[i].m_Label.Show();
        }
    }

    public void ScaleCharacters(float _Size) {
        for(int i = 0; i < m_Players.Count; i++) {
            // Sets an absolute uniform scale, e.g. 1.5 gives (1.5, 1.5, 1.5), replacing any
            // previous scale.
            m_Players[i].transform.localScale = Vector3.one * _Size;
        }
    }

    public void SetCharactersSkinsTo(Team _Team, TeamColorData _ColorData, PlayerSkinData _SkinData) {
        List<Player> teamPlayers = GetPlayersFrom(_Team);

        for(int i = 0; i < teamPlayers.Count; i++) {
            teamPlayers[i].SkinController.InitializeCharacterSkin(_ColorData, _SkinData);
        }
    }

    public List<Player> GetPlayers() {
        // Hands out the manager's own list, so a caller's changes reach every loop here.
        return m_Players;
    }

    /// <summary>
    /// Shows every player by default; passing false hides them all.
    /// </summary>
    public void DisplayPlayers(bool _Active = true) {
        for(int i = 0; i < m_Players.Count; i++) {
            m_Players[i].gameObject.SetActive(_Active);
        }
    }

    public void BumpPlayersAwayFromTarget(List<Player> _Players, Transform _Target, float _Strength) {
        for(var i = 0; i < _Players.Count; ++i) {
            // The direction points from the target to the player, taken through Flat() on both
            // positions and then normalized; _Strength becomes the bump speed.
            var bumpDirection = (_Players[i].transform.position.Flat() - _Target.position.Flat()).normalized;
            _Players[i].m_MoveSystem.m_PhysicBody.BumpDirection = bumpDirection;
            _Players[i].m_MoveSystem.m_PhysicBody.BumpSpeed = _Strength;
            _Players[i].State = MoveState.Bumped;
        }
    }
}
