/*
 * Keeps an InputField in sync with a nickname stored in a PersistentVariable under the key
 * "nickname". Awake fills the field from storage, and OnValueChanged writes edits back, replacing
 * an empty entry with "You".
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(InputField))]
public class NicknameInputField : MonoBehaviour
{
    private const string c_DefaultNickname = "You";
    private const string c_NicknamePlayerPrefKey = "nickname";
    /// <summary>
    /// Static, so every instance reads and writes the same stored nickname.
    /// </summary>
    public static PersistentVariable<string> s_PersistentNickname;

    private InputField m_InputField;


    public string Nickname
    {
        get
        {
            if (s_PersistentNickname == null)
            {
                s_PersistentNickname = new PersistentVariable<string>(c_NicknamePlayerPrefKey, c_DefaultNickname);
            }

            return s_PersistentNickname.Value;
        }

        set
        {
            // Assumes the variable already exists; Awake's read through the getter creates it.
            s_PersistentNickname.Value = value;
        }
    }

    void Awake()
    {
        m_InputField = GetComponent<InputField>();
        m_InputField.text = Nickname;
    }

    public void OnValueChanged(string _Value)
    {
        if (string.IsNullOrEmpty(_Value))
        {
            _Value = c_DefaultNickname;
        }

        Nickname = _Value;
    }
}
