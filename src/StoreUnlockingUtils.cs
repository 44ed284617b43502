/// <summary>
/// Represent the type of element that have to complete a requirement unlock to be unlocked
/// </summary>
public enum EUnlockingMethod
{
    /// <summary>
    /// Requirement unlock : Tackle (+1 on each tackle)
    /// </summary>
    TACKLE,

    /// <summary>
    /// Requirement unlock : Juke (+1 on each time you tackle a AI that's diving).
    /// </summary>
    JUKE,

    /// <summary>
    /// Requirement unlock : Distance (+amount in meters whatever the team : AI or player)
    /// </summary>
    DISTANCE,

    /// <summary>
    /// Requirement unlock : Interception (+1 on each steal a ball, so it means getting the type)
    /// </summary>
    INTERCEPTION,

    /// <summary>
    /// Requirement unlock : Catcher (+1 on each time you get the pigskin)
    /// </summary>
    BALL_POSSESSION,

    /// <summary>
    /// Requirement unlock : Awesome (+1 on each time you or the AI score a TD)
    /// </summary>
    SCORE_TOUCHDOWN,

    /// <summary>
    /// Requirement unlock : Undefeatable (+1 on each match you win)
    /// </summary>
    WIN,

    /// <summary>
    /// Requirement unlock : Played Games (+1 on each match you play)
    /// </summary>
    PLAYED_GAMES,

    /// <summary>
    /// Requirement unlock : Reach Rank
    /// </summary>
    REACH_RANK,

    /// <summary>
    /// Requirement unlock : Play Days
    /// </summary>
    PLAY_DAYS,

    /// <summary>
    /// Requirement unlock : Mocking (+1 on each time you or the AI score a TD in Overtime)
    /// </summary>
    SCORE_OVERTIME_TOUCHDOWN,

    /// <summary>
    /// Lock type to buy the item with the game currency
    /// </summary>
    CURRENCY,

    /// <summary>
    /// Subscription
    /// </summary>
    SUBSCRIPTION
}

/// <summary>
/// Represent the timeframe of a requirements
/// </summary>
public enum EUnlockingTimeframe
{
    /// <summary>
    /// Track the statistics for the entire lifetime of the app
    /// </summary>
    LIFETIME,

    /// <summary>
    /// Track the values during the current dynamic game session [Not used as of now, everything's lifetime]
    /// </summary>
    ONE_GAME
}
