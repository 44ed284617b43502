/*
 * Shows a rewarded-video currency button only to players in the With_CurrencyRV200 or
 * With_CurrencyRV400 cohort, with a reward of 200 or 400. Other players see the alternative
 * object, and the component disables itself. While enabled, a coroutine polls rewarded-video
 * availability and makes the button clickable only when a video is ready.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class CurrencyRVButton : MonoBehaviour
{
    public Button               m_Button;
    public GameObject           m_ABGO;
    public GameObject           m_NonABGO;
    public TextMeshProUGUI      m_Text;

    Coroutine m_CheckRVAvailabilityCoroutine;

    /// <summary>
    /// Stays 0 unless the cohort check in Start sets it.
    /// </summary>
    int m_Reward=0;

    void Awake()
    {

    }

    void Start()
    {
        string cohort = VoodooSauce.GetPlayerCohort();

        if (cohort != null && (cohort == "With_CurrencyRV200" || cohort == "With_CurrencyRV400"))
        {
            if (VoodooSauce.GetPlayerCohort() == "With_CurrencyRV200")
            {
                m_Reward = 200;
            }
            else if (VoodooSauce.GetPlayerCohort() == "With_CurrencyRV400")
            {
                m_Reward = 400;
            }
            
            // Unity calls OnEnable before Start, so the polling coroutine is already running.
            // Setting enabled to false in the other branch triggers OnDisable, which stops it.
            this.enabled = true;
            SetActive(true);
        }
        else
        {
            this.enabled = false;
            SetActive(false);
        }
    }

    private void OnEnable()
    {
        // Stops an earlier poll so re-enabling leaves a single one running.
        if ( m_CheckRVAvailabilityCoroutine != null)
        {
            StopCoroutine(m_CheckRVAvailabilityCoroutine);
        }

        m_CheckRVAvailabilityCoroutine = StartCoroutine(CheckRVAvailability());
    }

    private void OnDisable()
    {
        if (m_CheckRVAvailabilityCoroutine != null)
        {
            StopCoroutine(m_CheckRVAvailabilityCoroutine);
        }
    }

    public void OnClick()
    {
    }

    void SetActive(bool _Active)
    {
        m_ABGO.SetActive(_Active);
        m_NonABGO.SetActive(!_Active);

        if (_Active)
        {
            m_Text.text = m_Reward.ToString();
        }
    }

    void SetInteractable(bool _Interactable)
    {
        SetActive(true);

        m_Button.interactable = _Interactable;
    }

    IEnumerator CheckRVAvailability()
    {
        while (isActiveAndEnabled)
        {
            // Availability is checked before and after each 1.5-second wait in scaled time. Each
            // check also re-shows the AB object and rewrites the reward text.
            SetInteractable(VoodooSauce.IsRewardedVideoAvailable());

            yield return new WaitForSeconds(1.5f);

            SetInteractable(VoodooSauce.IsRewardedVideoAvailable());
        }

        // Once the component is no longer active and enabled, the loop ends and the button is
        // swapped back for the alternative object.
        SetActive(false);
    }

}
