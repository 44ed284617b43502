/// <summary>
/// A player's role, either attacker or defender.
/// </summary>
public enum PlayerRole
{
    Attacker,
    Defender
}
