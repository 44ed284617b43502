/*
 * Reads and writes single PlayerPrefs entries by key and picks the PlayerPrefs call from the type:
 * int, float and string go straight through, while bool is stored as an int and read back as true
 * for any non-zero value. Other types throw NotSupportedException.
 */
using System;
using UnityEngine;

/// <summary>
/// Typed save store over PlayerPrefs (int, bool, float, string); bools are kept as 0/1 ints.
/// </summary>
public class SaveManager
{
    public T Get<T>(string _Key, T _Default)
    {
        if (!PlayerPrefs.HasKey(_Key))
        {
            return _Default;
        }

        object l_Value;
        if (typeof(T) == typeof(int))
            l_Value = PlayerPrefs.GetInt(_Key);
        else if (typeof(T) == typeof(bool))
            l_Value = PlayerPrefs.GetInt(_Key) != 0;
        else if (typeof(T) == typeof(float))
            l_Value = PlayerPrefs.GetFloat(_Key);
        else if (typeof(T) == typeof(string))
            l_Value = PlayerPrefs.GetString(_Key);
        else
            throw new NotSupportedException("SaveManager cannot load " + typeof(T).Name);

        return (T)l_Value;
    }

    public void Set<T>(string _Key, T _Value)
    {
        object l_Value = _Value;
        // Set checks the value's runtime type for int, bool and float, but checks T for string, so
        // a null string reaches SetString instead of falling through to the throw.
        if (l_Value is int)
            PlayerPrefs.SetInt(_Key, (int)l_Value);
        else if (l_Value is bool)
            PlayerPrefs.SetInt(_Key, (bool)l_Value ? 1 : 0);
        else if (l_Value is float)
            PlayerPrefs.SetFloat(_Key, (float)l_Value);
        else if (typeof(T) == typeof(string))
            PlayerPrefs.SetString(_Key, (string)l_Value);
        else
            throw new NotSupportedException("SaveManager cannot save " + typeof(T).Name);
    }
}
