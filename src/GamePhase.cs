/// <summary>
/// Phases of the app flow, from menus and shop through match stages to tournament, career and
/// subscription screens.
/// </summary>
public enum GamePhase
{
    MAIN_MENU,
    SHOP,
    GAME,
    KICKOFF,
    SUCCESS,
    FAILURE, TOUCHDOWN, OVERTIME, EXTRATIME, ENDTIME, GAME_MODE_BREAK,
    TOURNAMENT_OVERVIEW, TOURNAMENT_VICTORY, CARREER, SUBSCRIPTION
}
