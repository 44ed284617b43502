/// <summary>
/// Four fill levels: empty, still available, full and overflowed.
/// </summary>
public enum Capacity
{
    Empty,
    StillAvailable,
    Full,
    Overflowed
}
