/*
 * Writes the translation of key into every Text, TextMeshProUGUI or TextMeshPro component on the
 * same GameObject. It runs at Start by default and, if AtEnable is set, each time the object is
 * enabled. It does nothing while Localization.instance is unset, so calls made that early leave
 * the text as it is.
 */
using UnityEngine;
using UnityEngine.UI;
using LocalizationTool;
using TMPro;

namespace LocalizationTool {
  [System.Serializable]
  public class Translator : MonoBehaviour {
    [Tooltip("If the translation should be checked on Enable")]
    public bool AtEnable;
    [Tooltip("If the translation should be checked at Start")]
    public bool AtStart = true;
    public string key;
    private Text text;
    private TextMeshProUGUI textMeshPro;

    void Start () {
      if (AtStart) {
        Translate ();
      }
    }

    /// <summary>
    /// OnEnable runs before Start on the first activation, so with both flags set the first
    /// activation translates twice.
    /// </summary>
    void OnEnable () {
      if (AtEnable) {
        Translate ();
      }
    }

    /// <summary>
    /// Each component that is present triggers its own GetTranslation call, so an object with
    /// several text components looks up the key once per component.
    /// </summary>
    public void Translate () {
      if (Localization.instance == null) {
        return;
      }

      if (GetComponent<Text> () != null) {
        GetComponent<Text> ().text = Localization.instance.GetTranslation (key);
      }

      if (GetComponent<TextMeshProUGUI> () != null) {
        GetComponent<TextMeshProUGUI> ().text = Localization.instance.GetTranslation (key);
      }

      if (GetComponent<TextMeshPro> () != null) {
        GetComponent<TextMeshPro> ().text = Localization.instance.GetTranslation (key);
      }
    }

    /// <summary>
    /// Works like Translate() but uses the by-code lookup, which neither uses nor changes the
    /// active language.
    /// </summary>
    public void Translate (string _language) {
      if (Localization.instance == null) {
        return;
      }

      if (GetComponent<Text> () != null) {
        GetComponent<Text> ().text = Localization.instance.GetTranslation (key, _language);
      }

      if (GetComponent<TextMeshProUGUI> () != null) {
        GetComponent<TextMeshProUGUI> ().text = Localization.instance.GetTranslation (key, _language);
      }

      if (GetComponent<TextMeshPro> () != null) {
        GetComponent<TextMeshPro> ().text = Localization.instance.GetTranslation (key, _language);
      }
    }

  }
}
