/// <summary>
/// Contract for anything that can play a celebration animation chosen by a name string.
/// </summary>
public interface Celebration
{
    void PlayAnimation(string _Animation);
}
