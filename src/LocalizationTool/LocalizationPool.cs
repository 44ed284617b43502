/*
 * Asset holding every language's dictionary; Localization finds a dictionary by its code and keeps
 * the position of the match as the active language.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LocalizationTool {
  [System.Serializable]
  public class LocalizationPool : ScriptableObject {

    [SerializeField]
    public bool allNone = true;

    [SerializeField]
    public List<LocalizationDictionary> localizationDictionaries = new List<LocalizationDictionary> ();
  }
}
