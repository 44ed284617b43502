/*
 * Singleton that turns string keys into text for one active language stored in a LocalizationPool
 * asset. Init picks a language code, from forcedLanguage in debug builds or otherwise from
 * Application.systemLanguage. TryToFindAPropperDeviceLanguage then turns that code into an index
 * into the pool's dictionaries, retrying with English when the code is missing or not included.
 * GetTranslation searches that dictionary for the key. The two-argument overload looks up a
 * language by code on each call and leaves the stored index alone. Translator components read from
 * the static instance, which Awake sets and keeps alive across scene loads.
 */
using UnityEngine;

namespace LocalizationTool {
  [System.Serializable]
  public class Localization : MonoBehaviour {

    /// <summary>
    /// Language code compared with LocalizationDictionary.language; set by SetDeviceLanguage or by
    /// the system-language mapping.
    /// </summary>
    private string deviceLanguage = "EN";//ES/PT/IT/FR/DE/JA/ZH-CN/ZH-TW/RU
    /// <summary>
    /// Position in actualPool.localizationDictionaries. A value of -1 means no language has been
    /// resolved yet, which makes GetTranslation run Init.
    /// </summary>
    private int languageIndex = -1;

    public LocalizationPool actualPool;

    /// <summary>
    /// Init uses this only in debug builds; the parameterless InitializeSystemLanguage uses it in
    /// every build.
    /// </summary>
    public string forcedLanguage;

    //Singleton
    public static Localization instance;

    private void Init () {
      if(Debug.isDebugBuild && !string.IsNullOrEmpty(forcedLanguage)){
        SetDeviceLanguage(forcedLanguage);
        return;
      }
      SetDeviceLanguage(Application.systemLanguage);
    }

    // Get the text of the selected language
    public string GetTranslation (string _key) {
      // Resolves the language on first use, which covers calls that arrive before Awake has run
      // Init.
      if (languageIndex == -1) {
        Init();
      }

      // Whenever forcedLanguage differs from the empty string, Init runs again on every lookup and
      // resolves the index anew each time.
      if(forcedLanguage != string.Empty){
        Init();
      }

      // Linear search: the cost grows with the size of the dictionary, and if a key appears twice
      // the first matching entry wins.
      for (int i = 0; i < this.actualPool.localizationDictionaries[languageIndex].dictionary.Count; i++) {
        if (string.Equals (this.actualPool.localizationDictionaries[languageIndex].dictionary[i].key, _key)) {
            // Every successful lookup also hides ShopView.instance.progressBar, so this method
            // changes the shop view as a side effect.
            ShopView.instance.progressBar.SetActive(false);
          // Two stored values are swapped for different fixed strings before being returned; every
          // other value is returned exactly as stored.
          if (this.actualPool.localizationDictionaries[languageIndex].dictionary [i].value == "MVP会员资格"){
            return "会员资格";
          }
          else if (this.actualPool.localizationDictionaries[languageIndex].dictionary [i].value == "点按开始")
          {
              return "点击开始";
          }
          return this.actualPool.localizationDictionaries[languageIndex].dictionary [i].value;
        }
      }

      // A missing key returns an empty string, so the UI shows blank text rather than the key.
      Debug.Log ("Key " + _key + " not founded");
      return string.Empty;
    }

    /// <summary>
    /// Looks up the language by code on every call, ignores isIncluded and leaves languageIndex
    /// unchanged. An unknown code falls back to "EN", and the result is empty if English is missing
    /// too.
    /// </summary>
    public string GetTranslation(string _key, string _language){
      int indexOfLanguage = -1;
      for (int l = 0; l < this.actualPool.localizationDictionaries.Count; l++) {
        if(actualPool.localizationDictionaries[l].language == _language){
          indexOfLanguage = l;
          break;
        }
      }

      if (indexOfLanguage == -1) {
        Debug.Log ("Language " + _language + " not founded switch to English");
        _language = "EN";
        for (int l = 0; l < this.actualPool.localizationDictionaries.Count; l++) {
          if(actualPool.localizationDictionaries[l].language == _language){
            indexOfLanguage = l;
            break;
          }
        }
        if(indexOfLanguage == -1){
          Debug.Log ("English not found");
          return string.Empty;
        }
      }

      // Same first-match key search as the one-argument overload, but without its value swaps and
      // without touching the progress bar.
      for (int i = 0; i < this.actualPool.localizationDictionaries[indexOfLanguage].dictionary.Count; i++) {

        if (string.Equals (this.actualPool.localizationDictionaries[indexOfLanguage].dictionary[i].key, _key)) {
          return this.actualPool.localizationDictionaries[indexOfLanguage].dictionary [i].value;
        }
      }

      Debug.Log ("Key " + _key + " not founded for language " + _language);
      return string.Empty;
    }


    // Change the selected language
    public void SetDeviceLanguage (string _id) {
      // Stores the code directly and then resolves its index; a code that is not in the pool falls
      // back to English.
      this.deviceLanguage = _id;
      TryToFindAPropperDeviceLanguage();
    }
    /// <summary>
    /// Turns the Unity enum into a code first, then resolves it the same way as the string
    /// overload.
    /// </summary>
    public void SetDeviceLanguage (SystemLanguage _systemLanguage) {
      InitializeSystemLanguage(_systemLanguage);
      TryToFindAPropperDeviceLanguage();
    }

    /// <summary>
    /// Only Chinese, simplified and traditional Chinese, French, German, Italian, Japanese,
    /// Portuguese, Russian and Spanish get their own codes. Every other language, including
    /// Unknown, becomes "EN". Chinese and ChineseSimplified both become "ZH-CN".
    /// </summary>
    private void InitializeSystemLanguage(SystemLanguage _language){
      switch (_language) {
          case SystemLanguage.Afrikaans: deviceLanguage = "EN"; break;
          case SystemLanguage.Arabic: deviceLanguage = "EN"; break;
          case SystemLanguage.Basque: deviceLanguage = "EN"; break;
          case SystemLanguage.Belarusian: deviceLanguage = "EN"; break;
          case SystemLanguage.Catalan: deviceLanguage = "EN"; break;
          case SystemLanguage.Chinese: deviceLanguage = "ZH-CN"; break;
          case SystemLanguage.Czech: deviceLanguage = "EN"; break;
          case SystemLanguage.Danish: deviceLanguage = "EN"; break;
          case SystemLanguage.Dutch: deviceLanguage = "EN"; break;
          case SystemLanguage.English: deviceLanguage = "EN"; break;
          case SystemLanguage.Estonian: deviceLanguage = "EN"; break;
          case SystemLanguage.Faroese: deviceLanguage = "EN"; break;
          case SystemLanguage.French: deviceLanguage = "FR"; break;
          case SystemLanguage.German: deviceLanguage = "DE"; break;
          case SystemLanguage.Greek: deviceLanguage = "EN"; break;
          case SystemLanguage.Hebrew: deviceLanguage = "EN"; break;
          case SystemLanguage.Hungarian: deviceLanguage = "EN"; break;
          case SystemLanguage.Icelandic: deviceLanguage = "EN"; break;
          case SystemLanguage.Indonesian: deviceLanguage = "EN"; break;
          case SystemLanguage.Italian: deviceLanguage = "IT"; break;
          case SystemLanguage.Japanese: deviceLanguage = "JA"; break;
          case SystemLanguage.Korean: deviceLanguage = "EN"; break;
          case SystemLanguage.Latvian: deviceLanguage = "EN"; break;
          case SystemLanguage.Lithuanian: deviceLanguage = "EN"; break;
          case SystemLanguage.Norwegian: deviceLanguage = "EN"; break;
          case SystemLanguage.Polish: deviceLanguage = "EN"; break;
          case SystemLanguage.Portuguese: deviceLanguage = "PT"; break;
          case SystemLanguage.Romanian: deviceLanguage = "EN"; break;
          case SystemLanguage.Russian: deviceLanguage = "RU"; break;
          case SystemLanguage.SerboCroatian: deviceLanguage = "EN"; break;
          case SystemLanguage.Slovak: deviceLanguage = "EN"; break;
          case SystemLanguage.Spanish: deviceLanguage = "ES"; break;
          case SystemLanguage.Swedish: deviceLanguage = "EN"; break;
          case SystemLanguage.Thai: deviceLanguage = "EN"; break;
          case SystemLanguage.Turkish: deviceLanguage = "EN"; break;
          case SystemLanguage.Ukrainian: deviceLanguage = "EN"; break;
          case SystemLanguage.Vietnamese: deviceLanguage = "EN"; break;
          case SystemLanguage.ChineseSimplified: deviceLanguage = "ZH-CN"; break;//ZH-CN中文简体
          case SystemLanguage.ChineseTraditional: deviceLanguage = "ZH-TW"; break;//ZH-TW中文繁体
          case SystemLanguage.Unknown: deviceLanguage = "EN"; break;
          default: deviceLanguage = "EN"; break;
      }
    }

    /// <summary>
    /// Public version that returns a code instead of resolving an index. forcedLanguage takes
    /// priority in any build. Otherwise it applies the same mapping to Application.systemLanguage
    /// and stores the result in deviceLanguage without updating languageIndex.
    /// </summary>
    public string InitializeSystemLanguage(){
      if(!string.IsNullOrEmpty(forcedLanguage)){
        return forcedLanguage;
      }

      switch (Application.systemLanguage) {
          case SystemLanguage.Afrikaans: deviceLanguage = "EN"; break;
          case SystemLanguage.Arabic: deviceLanguage = "EN"; break;
          case SystemLanguage.Basque: deviceLanguage = "EN"; break;
          case SystemLanguage.Belarusian: deviceLanguage = "EN"; break;
          case SystemLanguage.Catalan: deviceLanguage = "EN"; break;
          case SystemLanguage.Chinese: deviceLanguage = "ZH-CN"; break;
          case SystemLanguage.Czech: deviceLanguage = "EN"; break;
          case SystemLanguage.Danish: deviceLanguage = "EN"; break;
          case SystemLanguage.Dutch: deviceLanguage = "EN"; break;
          case SystemLanguage.English: deviceLanguage = "EN"; break;
          case SystemLanguage.Estonian: deviceLanguage = "EN"; break;
          case SystemLanguage.Faroese: deviceLanguage = "EN"; break;
          case SystemLanguage.French: deviceLanguage = "FR"; break;
          case SystemLanguage.German: deviceLanguage = "DE"; break;
          case SystemLanguage.Greek: deviceLanguage = "EN"; break;
          case SystemLanguage.Hebrew: deviceLanguage = "EN"; break;
          case SystemLanguage.Hungarian: deviceLanguage = "EN"; break;
          case SystemLanguage.Icelandic: deviceLanguage = "EN"; break;
          case SystemLanguage.Indonesian: deviceLanguage = "EN"; break;
          case SystemLanguage.Italian: deviceLanguage = "IT"; break;
          case SystemLanguage.Japanese: deviceLanguage = "JA"; break;
          case SystemLanguage.Korean: deviceLanguage = "EN"; break;
          case SystemLanguage.Latvian: deviceLanguage = "EN"; break;
          case SystemLanguage.Lithuanian: deviceLanguage = "EN"; break;
          case SystemLanguage.Norwegian: deviceLanguage = "EN"; break;
          case SystemLanguage.Polish: deviceLanguage = "EN"; break;
          case SystemLanguage.Portuguese: deviceLanguage = "PT"; break;
          case SystemLanguage.Romanian: deviceLanguage = "EN"; break;
          case SystemLanguage.Russian: deviceLanguage = "RU"; break;
          case SystemLanguage.SerboCroatian: deviceLanguage = "EN"; break;
          case SystemLanguage.Slovak: deviceLanguage = "EN"; break;
          case SystemLanguage.Spanish: deviceLanguage = "ES"; break;
          case SystemLanguage.Swedish: deviceLanguage = "EN"; break;
          case SystemLanguage.Thai: deviceLanguage = "EN"; break;
          case SystemLanguage.Turkish: deviceLanguage = "EN"; break;
          case SystemLanguage.Ukrainian: deviceLanguage = "EN"; break;
          case SystemLanguage.Vietnamese: deviceLanguage = "EN"; break;
          case SystemLanguage.ChineseSimplified: deviceLanguage = "ZH-CN"; break;//ZH-CN中文简体
          case SystemLanguage.ChineseTraditional: deviceLanguage = "ZH-TW"; break;//ZH-TW中文繁体
          case SystemLanguage.Unknown: deviceLanguage = "EN"; break;
          default: deviceLanguage = "EN"; break;
      }

      return deviceLanguage;
    }


    /// <summary>
    /// Resolves deviceLanguage to an index, falling back once to English.
    /// </summary>
    private void TryToFindAPropperDeviceLanguage(){
      // A missing pool leaves languageIndex unchanged.
      if(actualPool == null){
        Debug.Log("NO LOCALIZATION POOL FOUND");
        return;
      }

      //Try to find the propper language
      languageIndex = -1;
      // languageIndex is reset to -1 just before this search, so an index left from an earlier
      // language cannot survive a failed search.
      DetermineIndex();

      if(languageIndex != -1){
        return;
      }

      // When English was the code that failed, a second identical search is skipped.
      if(deviceLanguage == "EN"){
        Debug.Log("ENGLISH NOT FOUND IN THE LOCALIZATION POOL");
        return;
      }

      // The fallback overwrites deviceLanguage, so afterwards the field holds "EN" instead of the
      // code that was requested.
      deviceLanguage = "EN";

      DetermineIndex();

      if(languageIndex == -1){
        Debug.Log("ENGLISH NOT FOUND IN THE LOCALIZATION POOL");
        return;
      }

      Debug.Log("Language switch to english");

    }

    /// <summary>
    /// Takes the first dictionary whose code matches and whose isIncluded flag is set. If none
    /// matches, languageIndex is left unchanged, which is why the caller sets it to -1 first.
    /// </summary>
    private void DetermineIndex(){
      for(int l = 0; l < this.actualPool.localizationDictionaries.Count; l++){
        if(actualPool.localizationDictionaries[l].language == deviceLanguage && actualPool.localizationDictionaries[l].isIncluded){
          languageIndex = l;
          break;
        }
      }
    }

    //Implementation the singleton
    private void Awake () {
      // The first instance takes the static slot; a later duplicate destroys its own GameObject.
      if (Localization.instance == null) {
        Localization.instance = this;
      } else if (Localization.instance != this) {
        Destroy (this.gameObject);
      }

      // Running Init in Awake resolves the language before Start runs on objects in the same load,
      // and Start is when Translator translates by default.
      Init();
      DontDestroyOnLoad (this.gameObject);
    }
    /// <summary>
    /// Fills the static slot by searching the scene only when nothing has set it yet; an existing
    /// instance is left in place.
    /// </summary>
    public void FindInstance(){
      if(Localization.instance == null){
        Localization.instance = (Localization)FindObjectOfType(typeof(Localization));
      }
    }

  }
}
