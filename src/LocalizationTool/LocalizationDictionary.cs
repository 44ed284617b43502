/*
 * Serialized table for one language: a language code, two flags, and the key/value entries that
 * Localization searches in list order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LocalizationTool {
  [System.Serializable]
  public class LocalizationDictionary {
    [SerializeField]
    public string language;

    [SerializeField]
    public bool isCompleted;

    /// <summary>
    /// Only dictionaries with this flag set can be picked by the device-language search; the
    /// by-code GetTranslation overload does not check it.
    /// </summary>
    [SerializeField]
    public bool isIncluded = true;

    [SerializeField]
    public List<SerializableDictionnary> dictionary = new List<SerializableDictionnary>();
  }
}
