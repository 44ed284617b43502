/*
 * Logs whether the device language is English, then hides the text object and shows the image
 * object whatever the language is.
 */
using LocalizationTool;
using UnityEngine;

public class ImgTextSwitcher : MonoBehaviour
{
	[SerializeField]
	private GameObject m_Text;

	[SerializeField]
	private GameObject m_Image;

	private string m_deviceLanguage = string.Empty;

	private string DeviceLanguage
	{
		get
		{
			// Asks the localization system only while the cached value is still empty, so later
			// reads reuse the stored code.
			if (m_deviceLanguage == string.Empty)
			{
				m_deviceLanguage = Localization.instance.InitializeSystemLanguage();
			}
			return m_deviceLanguage;
		}
	}

	private void Start()
	{
		bool isEnglish = DeviceLanguage == "EN";
		Debug.Log("Is english : " + isEnglish.ToString());
		m_Text.SetActive(value: false);
		m_Image.SetActive(value: true);
	}
}
