/// <summary>
/// Holds the defence and attack Carac arrays given at construction.
/// </summary>
public class CaracManager
{
    Carac[] m_DefCaracs;
    Carac[] m_AtkCaracs;

    public CaracManager(Carac[] _DefCaracs, Carac[] _AtkCaracs)
    {
        m_DefCaracs = _DefCaracs;
        m_AtkCaracs = _AtkCaracs;
    }
}
