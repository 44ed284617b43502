/// <summary>
/// Who controls a player: Human, IA or FakeHuman.
/// </summary>
public enum PlayerType
{
    Human,
    IA,
    FakeHuman,
}
