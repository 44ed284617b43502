/*
 * Star result panel that reveals a given number of its three star animators one after another and
 * hides them all again. Hide also stops an unfinished reveal, so stars don't keep appearing after
 * the panel closes. Both the reveal and the hide do nothing but warn unless exactly three
 * animators are referenced.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Dalmevan.LevelViews
{
	public class SuccessStarsView : View<SuccessStarsView>
	{
        public GameObject m_ContinueButton;
        public List<Animator> m_Stars;

		private const float c_StarIntervalDisplay = 0.25f;
        private const float c_StarDelayDisplay = 0.1f;


        public void OnContinueButton()
		{
		}

		/// <summary>
		/// _NbStars should be 0 to 3, since the reveal loop indexes m_Stars directly; 0 shows none.
		/// The continue button appears at once, before any star.
		/// </summary>
		public void Show(int _NbStars)
		{
			base.Show();

            StartCoroutine(ShowXStars(_NbStars));
            m_ContinueButton.SetActive(true);
        }

        public override void Hide()
        {
            base.Hide();

            StopAllCoroutines();
            HideStars();
            m_ContinueButton.SetActive(false);
        }

        IEnumerator ShowXStars(int _X)
        {
            if (m_Stars.Count != 3)
            {
                Debug.LogWarning("Please reference 3 star animators in the inspector");
                yield break;
            }

            // Timing is in real time: 0.1 s, then 0.25 s before each star, so with three stars the
            // third plays at 0.85 s.
            yield return new WaitForSecondsRealtime(c_StarDelayDisplay);

            // Show X Stars
            for (int i = 0; i < _X; i++)
            {
                yield return new WaitForSecondsRealtime(c_StarIntervalDisplay);

                if (m_Stars[i] == null)
                {
                    Debug.LogWarning("Star animator " + i + " hasn't been referenced in the inspector");
                    continue;
                }

                m_Stars[i].Play("Show");
            }
            yield return true;
        }

        void HideStars()
        {
            if (m_Stars.Count != 3)
            {
                Debug.LogWarning("Please reference 3 star animators in the inspector");
                return;
            }

            // Hide X Stars
            for (int i = 0; i < m_Stars.Count; i++)
            {
                if (m_Stars[i] == null)
                {
                    Debug.LogWarning("Star animator " + i + " hasn't been referenced in the inspector");
                    continue;
                }

                m_Stars[i].Play("Hidden");
            }
        }
    }
}
