/// <summary>
/// Indicates where a skin is used
/// </summary>
public enum CharacterSkinType
{
    /// <summary>
    /// In the store display
    /// </summary>
    Shop,

    /// <summary>
    /// At celebration
    /// </summary>
    Celebration,

    /// <summary>
    /// At the end of a game
    /// </summary>
    InGame,

    /// <summary>
    /// RagDoll is value 3; the values follow declaration order.
    /// </summary>
    RagDoll
}
