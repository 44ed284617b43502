/// <summary>
/// Maps a difficulty linearly between min and max, reversed when low values are strong. With min 2,
/// max 10 and difficulty 0.25, the result is 4 when high values are strong and 8 otherwise.
/// </summary>
public class Carac
{
    float m_Min;
    float m_Max;
    float m_Average;
    float m_Step;
    bool m_IsHighValueStrong;

    public Carac(float _Min, float _Max, float _Average, float _Step, bool _IsHighValueStrong)
    {
        m_Min = _Min;
        m_Max = _Max;
        m_Average = _Average;
        m_Step = _Step;
        m_IsHighValueStrong = _IsHighValueStrong;
    }

    /// <summary>
    /// Difficulty is not clamped, so values outside 0–1 go beyond the range.
    /// </summary>
    public float Value(float _Difficulty = 0.5f)
    {
        if (m_IsHighValueStrong)
            return ((m_Max - m_Min) * _Difficulty) + m_Min;
        else
            return ((m_Max - m_Min) * (1 - _Difficulty)) + m_Min;
    }
}
