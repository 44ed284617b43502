/// <summary>
/// Tournament rounds in order: quarter, semifinal and final.
/// </summary>
public enum TournamentState
{
    QUARTER,
    SEMIFINAL,
    FINAL
}
