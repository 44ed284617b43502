/*
 * Subscription screen shown only in the SUBSCRIPTION phase. Showing it turns on its camera render
 * object and hides the cross-promotion. Hiding it turns the render off and restores the
 * cross-promotion only if the phase is back at the main menu. The two buttons pass a weekly or
 * monthly product id to CIAPManager.OnPurchaseComplete.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Dalmevan.LevelViews
{
	public class SubscriptionView : View<SubscriptionView>
	{
		public Text m_PriceText;
		public Text m_PriceMonthlyText;
		public TextMeshProUGUI m_LegalDescription;
		public Button m_ButtonWeekly;
		public Button m_ButtonMonthly;

		public GameObject m_CameraRender;

		IAPManager m_IAPManager = default;
		public static SubscriptionView instance;

        protected override void Awake()
		{
			// instance is set before base.Awake, so the static reference already exists while the
			// base class initialises.
			instance = this;
			base.Awake();

			m_IAPManager = SingletonMB<IAPManager>.Instance;

			m_ButtonWeekly.enabled = true; 
			m_ButtonMonthly.enabled = true; 

			// Legal description (for Apple)
			m_LegalDescription.text = m_LegalDescription.text.Replace("iTunes", "Play Store");

        }

        private void OnDestroy()
        {
        }


		void OnIAPInit()
		{
			m_ButtonWeekly.enabled = true;
			m_ButtonMonthly.enabled = true;

			RefreshText();
		}

		protected override void OnGamePhaseChanged(GamePhase _Gamephase)
		{
			if (_Gamephase == GamePhase.SUBSCRIPTION)
				Show();
			else
				Hide();
		}

		public override void Show()
		{

			RefreshText();
			m_CameraRender.SetActive(true);
			base.Show();

            VoodooSauce.HideCrossPromo();
        }

		void RefreshText()
		{
            Debug.Log("MVP排名");
        }

		public override void Hide()
		{
			base.Hide();
			// The cross-promotion returns only when the current phase is MAIN_MENU; closing from
			// any other phase leaves it hidden.
			if (m_FsmManager.currentPhase == GamePhase.MAIN_MENU)
			{
				VoodooSauce.ShowCrossPromo(null, null);
			}
			m_CameraRender.SetActive(false);
		}

		public void OnQuitButton()
		{
			Hide();
		}

		// Buttons
		public void OnPurchaseButtonWeekly()
		{
			Debug.Log("membershipweekly");
			CIAPManager.OnPurchaseComplete("com.devstudio.ballmayhem.membershipweekly");
        }
        public void OnPurchaseButtonMonthly()
        {
            Debug.Log("membershipmonthly");
            CIAPManager.OnPurchaseComplete("com.devstudio.ballmayhem.membershipmonthly");
        }
	}
}
