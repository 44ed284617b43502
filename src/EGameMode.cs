/// <summary>
/// Game mode kinds: time break, best of a series, or touchdown streak.
/// </summary>
public enum EGameMode
{
    TIME_BREAK,
    BEST_OF_SERIE,
    TOUCHDOWN_STREAK
}
