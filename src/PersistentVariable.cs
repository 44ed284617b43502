/// <summary>
/// Wraps one saved value behind a key. The first read of Value loads it from the shared
/// SaveManager, using the given default when nothing is stored, and each write stores the value at
/// once. The first constructor call looks up the SaveManager singleton and keeps it in a static
/// field that every instance shares.
/// </summary>
public class PersistentVariable<T> {
    private bool        m_Init = false;
    private T           m_Value;
    private string      m_Key;
    private T           m_DefaultValue;
    protected static SaveManager s_SaveManager = null;

    public T Value
    {
        get
        {
            if (m_Init == false)
            {
                m_Value = s_SaveManager.Get<T>(m_Key, m_DefaultValue);
                m_Init  = true;
            }
            return m_Value;
        }
        set
        {
            m_Value = value;
            s_SaveManager.Set<T>(m_Key, m_Value);
        }
    }

    public PersistentVariable(string _PlayerPrefKey, T _DefaultValue = default)
    {
        if (s_SaveManager == null)
            s_SaveManager = Singleton<SaveManager>.Instance;

        m_Init          = false;
        m_Key           = _PlayerPrefKey;
        m_DefaultValue  = _DefaultValue;
    }
}
