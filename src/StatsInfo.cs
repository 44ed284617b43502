/*
 * Serializable counters for tackles, dodges and touchdowns, with yards as a float.
 */
using System;

[Serializable]
public struct StatsInfo
{
    public int m_Tackle;
    public int m_Dodge;
    public int m_TouchDown;
    public float m_Yards;
}
