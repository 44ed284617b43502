/// <summary>
/// Directions for adjusting IA: Harder, Same or Easier.
/// </summary>
public enum IAProgress
{
    Harder,
    Same,
    Easier
}
