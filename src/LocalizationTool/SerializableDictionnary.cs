/*
 * One key/value entry; a list of these serves as a lookup table that Unity can serialize and that
 * is searched by key in order.
 */
using UnityEngine;

namespace LocalizationTool {
  [System.Serializable]
  public class SerializableDictionnary {
    public string key;
    public string value;
  }
}
