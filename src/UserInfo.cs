using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Player profile: gem balance, nickname and vibration setting, all saved.
/// </summary>
public class UserInfo : SingletonMB<UserInfo>
{
    private const string c_CurrencyKey = "currency";
    private const string c_VibrationKey = "vibration";
    private const string c_NicknameKey = "nickname";
    private const string c_DefaultNickname = "You";

    private PersistentVariable<int> m_Currency;
    private PersistentVariable<bool> m_Vibration;

    /// <summary>
    /// Raised with the new balance each time SetCurrencyTo runs.
    /// </summary>
    public event UnityAction<int> OnCurrencyChange;

    public int Currency
    {
        get { return CurrencyVariable.Value; }
    }

    /// <summary>
    /// The same stored value as NicknameInputField's nickname.
    /// </summary>
    public string Name
    {
        get { return Nickname.Value; }
        set { Nickname.Value = value; }
    }

    public bool IsVibration
    {
        get
        {
            if (m_Vibration == null)
            {
                m_Vibration = new PersistentVariable<bool>(c_VibrationKey, true);
            }
            return m_Vibration.Value;
        }
    }

    private PersistentVariable<int> CurrencyVariable
    {
        get
        {
            if (m_Currency == null)
            {
                m_Currency = new PersistentVariable<int>(c_CurrencyKey, 0);
            }
            return m_Currency;
        }
    }

    private PersistentVariable<string> Nickname
    {
        get
        {
            if (NicknameInputField.s_PersistentNickname == null)
            {
                NicknameInputField.s_PersistentNickname = new PersistentVariable<string>(c_NicknameKey, c_DefaultNickname);
            }
            return NicknameInputField.s_PersistentNickname;
        }
    }

    /// <summary>
    /// Stores the balance, tells the listeners and shows it on the currency counter (counting up
    /// with _ProgressAnim, with the earn animation for scaleAnim).
    /// </summary>
    public void SetCurrencyTo(int _Value, bool _ProgressAnim = false, bool scaleAnim = false)
    {
        int l_OldValue = Currency;
        CurrencyVariable.Value = _Value;

        if (OnCurrencyChange != null)
            OnCurrencyChange(_Value);

        CurrencyView l_CurrencyView = CurrencyView.Instance;
        if (l_CurrencyView != null)
        {
            l_CurrencyView.SetCurrency(l_OldValue, _Value, _ProgressAnim);
            if (scaleAnim)
                l_CurrencyView.DisplayEarnCurrency(true);
        }
    }
}
