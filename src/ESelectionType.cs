/// <summary>
/// Whether a selection is made at random or by the player.
/// </summary>
public enum ESelectionType
{
    RANDOM,
    PLAYER_SELECTED
}
