/*
 * Shows the end-of-match rank screen: when the phase turns to success or failure the view appears,
 * and a caller then passes a RankUpInfo to DisplayEarnXp, which either adds the XP directly or
 * starts one of two coroutines. Those coroutines animate the XP bars, swap the rank sprite, colour
 * and label, and for a rank-up may show a 10-gem bonus. They leave the earned XP in addStartNums
 * and the new progress in addSliderVal, which DealDoubleStar later reads to grant and draw doubled
 * XP. Rank labels are turned into Chinese text with Arabic digits by JieWei, which runs on every
 * Update and after each label write.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Dalmevan.LevelViews
{
    public class RankingView : View<RankingView>
    {
        [Header("Cristaux")]
        [SerializeField]
        private GameObject m_CristauxPop_Up; //cristaux pop-up
        [SerializeField]
        private TextMeshProUGUI m_CxEarned; //Pièces obtenu
        [SerializeField]
        private Animator m_CristauxEarnedAnimator; // Pièces gagnés et animator

        [Header("XP")]
        [SerializeField]
        private TextMeshProUGUI m_XPEarned; //XP gagné
        /// <summary>
        /// m_ProgressBarCurrent holds the progress from before the match, and m_ProgressBarFinal is
        /// filled on top of it to show the gain.
        /// </summary>
        [SerializeField]
        private Slider m_ProgressBarCurrent; //XP bar d'avancement
        [SerializeField]
        private Slider m_ProgressBarFinal; //XP bar d'avancement
        /// <summary>
        /// RANK
        /// </summary>
        [Header("RNK")]
        [SerializeField]
        private GameObject m_PopUpRanking; // Titre de la popup occasion de jouer
        [SerializeField]
        private Animator m_RankAnimator; // animator du rank 

        [SerializeField]
        private Text m_RankName; // rank des joueurs

        [SerializeField]
        private Image m_Rank; // image de rank

        [SerializeField]
        private Image m_RankBanner; // banner de rank

        /// <summary>
        /// Rank reached after the match. It is stored 0.2 s into either XP coroutine and read by
        /// OnRankVisualTransition.
        /// </summary>
        private RankingInfo m_Final;

        /// <summary>
        /// Slider units added per step: 0.005, so a full bar from 0 to 1 takes 200 steps, one per
        /// frame in the coroutines, about 3.3 s at 60 fps.
        /// </summary>
        private const float c_FillProgressBarSpeed = 5.0f / 1000;

        MainCamera m_Camera = default;
        RankingManager m_RankingManager;

        public RankUpInfo _RankUpInfo1;
        public GameObject buttonRV;
        public GameObject outLineImage;
        public static RankingView instance;
        /// <summary>
        /// addStartNums is the XP earned this match and addSliderVal the final progress fraction.
        /// Both are written by the XP coroutines and doubled by DealDoubleStar.
        /// </summary>
        public int addStartNums;
        public float addSliderVal;
        /// <summary>
        /// isAbleAddGems is set when the double-reward button is accepted. isAddGems is set by
        /// DisplayEarnXp to its negation at rank-up time and decides whether the 10-gem popup
        /// plays. Both coroutines clear isAbleAddGems when they start.
        /// </summary>
        public bool isAbleAddGems = false;
        public bool isAddGems = false;
        public GameObject zheImage;
        /// <summary>
        /// Caches the camera and ranking manager singletons and subscribes to phase changes through
        /// m_FsmManager, which is inherited from View.
        /// </summary>
        protected override void Awake()
        {
            base.Awake();
            m_Camera = SingletonMB<MainCamera>.Instance;
            m_RankingManager = SingletonMB<RankingManager>.Instance;
            m_FsmManager.onGamePhaseChanged += OnGamePhaseChanged;
        }


        /// <summary>
        /// Runs JieWei every frame, so any English or short rank label written to m_RankName, from
        /// here or elsewhere, is turned into its Chinese form within one frame.
        /// </summary>
        protected override void Update()
        {
            JieWei();

        }
        /// <summary>
        /// Plays the crystal earning animation
        /// </summary>
        /// <param name="_IsDisplayed">是否展示</param>
        private void DisplayEarnCristaux(bool _IsDisplayed)
        {
            if (_IsDisplayed)
                m_CristauxEarnedAnimator.Play("Earn");
            else
                m_CristauxEarnedAnimator.Play("Idle");
        }

        /// <summary>
        /// If failure or success, refresh xp and show rankingview
        /// </summary>
        /// <param name="_Gamephase"></param>
        protected override void OnGamePhaseChanged(GamePhase _Gamephase)
        {
            base.OnGamePhaseChanged(_Gamephase);
            // Only the two end-of-match phases show this view. Every other phase hides it and
            // deactivates the ranking popup.
            bool _IsWonOrLost = _Gamephase == GamePhase.FAILURE || _Gamephase == GamePhase.SUCCESS;
            m_PopUpRanking.SetActive(_IsWonOrLost);
            if (_IsWonOrLost)
            {
                Debug.Log("显示胜利成果");
                Show();
                // If the CanvasGroup was left at alpha 0, it is forced to 1 so the shown view is
                // visible. A partly faded value is kept as it is.
                if (GetComponent<CanvasGroup>().alpha == 0)
                {
                    GetComponent<CanvasGroup>().alpha = 1.0f;
                }
            }
            else
            {
                Hide();
            }

        }

        /// <summary>
        /// With _DisplayPopUp false, the earned XP goes straight into RankingManager.XP without
        /// animation, and the double-reward flag is cleared. With it true, an NbRankUp of 0 runs
        /// the plain progress animation, and any other value runs the rank-up sequence. In that
        /// case the gem bonus is queued only if the double reward was not already accepted. The
        /// popup path itself never adds XP to RankingManager.
        /// </summary>
        public void DisplayEarnXp(RankUpInfo _RankUpInfo, bool _DisplayPopUp = false)
        {
            if (_DisplayPopUp)
            {
                if (_RankUpInfo.NbRankUp == 0)
                {
                    StartCoroutine(XpProgression(_RankUpInfo));
                }
                else
                {
                    _RankUpInfo1 = _RankUpInfo;
                    if (!isAbleAddGems)
                    {
                        isAddGems = true;
                    }
                    else
                    {
                        isAddGems = false;
                    }
                    StartCoroutine(XpProgressionRankUp(_RankUpInfo));
                }
                
            }
            else
            {
                m_RankingManager.XP += _RankUpInfo.NbXPEarn;
                isAbleAddGems = false;
            }

        }

        /// <summary>
        /// Puts the reached rank's sprite on the rank image. It relies on m_Final, which is only
        /// set 0.2 s into an XP coroutine, so calling it earlier shows the rank stored by a
        /// previous run, or the field's default.
        /// </summary>
        public void OnRankVisualTransition()
        {
            m_Rank.sprite = m_Final.SpriteRank;
        }

        #region 双倍奖励
        /// <summary>
        /// Accepted only while the outline image's fillAmount is at least 0.02; below that the tap
        /// does nothing. On acceptance it marks the double reward as taken, which stops a later
        /// rank-up from queueing the 10-gem popup. It also sets the ads manager's inspiration ad
        /// type to 3.
        /// </summary>
        public void OnClickTowTimesReward()
        {
            if (outLineImage.GetComponent<Image>().fillAmount>= 0.02)
            {
                isAbleAddGems = true;
                JieWei();
                MyselfAdsManager.instance.SetInspirationAdsType(3);
                JieWei();
            }
            
        }
        /// <summary>
        /// Grants the doubled match XP and replays the bar synchronously: there is no yield, so the
        /// whole loop finishes within this call. It needs addStartNums and addSliderVal from an XP
        /// coroutine that has already run to its end. Example: addStartNums 15 shows "+30" and adds
        /// 30 to RankingManager.XP, and addSliderVal 0.3 gives a target of 0.6, reached after about
        /// 120 steps of 0.005.
        /// </summary>
        public void DealDoubleStar()
        {
            RankingInfo _RankingInfo = m_RankingManager.CurrentRank();
            m_XPEarned.text = "+" + (addStartNums * 2).ToString();
            RankingManager.instance.XP += addStartNums * 2;
            Debug.Log("当前Xp" + _RankingInfo.Xp);
            Debug.Log("总共Xp" + RankingManager.instance.XP);
            float progress = 0;
            // The target is twice the final progress, clamped to 1, so an addSliderVal of 0.5 or
            // more fills a whole bar. progress counts only the amount this loop adds, not the
            // slider's starting value.
            while (progress < (addSliderVal * 2 >= 1 ? 1 : addSliderVal * 2))
            {
                progress += c_FillProgressBarSpeed;
                m_ProgressBarFinal.value += c_FillProgressBarSpeed;
                // Each time the slider lands exactly on 1, it wraps to 0 and the rank label moves
                // up one division. Division 3 steps to division 1 of the next tier, and the
                // RankingInfo from CurrentRank() gets the matching RankStep and RankDivision. The
                // last label and any unmatched text are left unchanged.
                if (m_ProgressBarFinal.value == 1)
                {
                    m_ProgressBarFinal.value = 0;

                    switch (m_RankName.text)
                    {
                        case "青铜 1":
                            m_RankName.text = "青铜 2";
                            _RankingInfo.RankStep = Ranks.BRONZE;
                            _RankingInfo.RankDivision = 2;
                            break;
                        case "青铜 2":
                            m_RankName.text = "青铜 3";
                            _RankingInfo.RankStep = Ranks.BRONZE;
                            _RankingInfo.RankDivision = 3;
                            break;
                        case "青铜 3":
                            m_RankName.text = "白银 1";
                            _RankingInfo.RankStep = Ranks.SILVER;
                            _RankingInfo.RankDivision = 1;
                            break;
                        case "白银 1":
                            m_RankName.text = "白银 2";
                            _RankingInfo.RankStep = Ranks.SILVER;
                            _RankingInfo.RankDivision = 2;
                            break;
                        case "白银 2":
                            m_RankName.text = "白银 3";
                            _RankingInfo.RankStep = Ranks.SILVER;
                            _RankingInfo.RankDivision = 3;
                            break;
                        case "白银 3":
                            m_RankName.text = "黄金 1";
                            _RankingInfo.RankStep = Ranks.GOLD;
                            _RankingInfo.RankDivision = 1;
                            break;
                        case "黄金 1":
                            m_RankName.text = "黄金 2";
                            _RankingInfo.RankStep = Ranks.GOLD;
                            _RankingInfo.RankDivision = 2;
                            break;
                        case "黄金 2":
                            m_RankName.text = "黄金 3";
                            _RankingInfo.RankStep = Ranks.GOLD;
                            _RankingInfo.RankDivision = 3;
                            break;
                        case "黄金 3":
                            m_RankName.text = "白金 1";
                            _RankingInfo.RankStep = Ranks.PLATINUM;
                            _RankingInfo.RankDivision = 1;
                            break;
                        case "白金 1":
                            m_RankName.text = "白金 2";
                            _RankingInfo.RankStep = Ranks.PLATINUM;
                            _RankingInfo.RankDivision = 2;
                            break;
                        case "白金 2":
                            m_RankName.text = "白金 3";
                            _RankingInfo.RankStep = Ranks.PLATINUM;
                            _RankingInfo.RankDivision = 3;
                            break;
                        case "白金 3":
                            m_RankName.text = "钻石 1";
                            _RankingInfo.RankStep = Ranks.DIAMOND;
                            _RankingInfo.RankDivision = 1;
                            break;
                        case "钻石 1":
                            m_RankName.text = "钻石 2";
                            _RankingInfo.RankStep = Ranks.DIAMOND;
                            _RankingInfo.RankDivision = 2;
                            break;
                        case "钻石 2":
                            m_RankName.text = "钻石 3";
                            _RankingInfo.RankStep = Ranks.DIAMOND;
                            _RankingInfo.RankDivision = 3;
                            break;
                        case "钻石 3":
                            m_RankName.text = "挑战者 1";
                            _RankingInfo.RankStep = Ranks.CHALLENGER;
                            _RankingInfo.RankDivision = 1;
                            break;
                        case "挑战者 1":
                            m_RankName.text = "挑战者 2";
                            _RankingInfo.RankStep = Ranks.CHALLENGER;
                            _RankingInfo.RankDivision = 2;
                            break;
                        case "挑战者 2":
                            m_RankName.text = "挑战者 3";
                            _RankingInfo.RankStep = Ranks.CHALLENGER;
                            _RankingInfo.RankDivision = 3;
                            break;
                        case "挑战者 3":
                            m_RankName.text = "王者 1";
                            _RankingInfo.RankStep = Ranks.CHAMPION;
                            _RankingInfo.RankDivision = 1;
                            break;
                        case "王者 1":
                            m_RankName.text = "王者 2";
                            _RankingInfo.RankStep = Ranks.CHAMPION;
                            _RankingInfo.RankDivision = 2;
                            break;
                        case "王者 2":
                            m_RankName.text = "王者 3";
                            _RankingInfo.RankStep = Ranks.CHAMPION;
                            _RankingInfo.RankDivision = 3;
                            break;
                        default:
                            break;
                    }

                }
            }

        }
        #endregion
        /// <summary>
        /// Rank-up sequence, timed in real time: show the old rank and progress, fill the final bar
        /// to 1, play the Progress animation and shake the camera. It then resets both bars,
        /// switches the banner colour and label to the new rank, and fills from 0 to the new
        /// progress. Example: with Current.Progress 0.4 the first fill takes 120 frames, and with
        /// Final.Progress 0.25 the second takes 50. The gem popup and currency counter show only
        /// when DisplayEarnXp set isAddGems.
        /// </summary>
        private IEnumerator XpProgressionRankUp(RankUpInfo _RankUpInfo)
        {

            isAbleAddGems = false; //关闭按钮显示
            m_CristauxPop_Up.SetActive(false); //隐藏cri
            DisplayEarnCristaux(false); // 强制无法获得cri

            // Display previous rank with previous progress
            m_CristauxPop_Up.SetActive(false);
            m_ProgressBarCurrent.value = _RankUpInfo.Current.Progress;
            m_XPEarned.text = "+" + _RankUpInfo.NbXPEarn;
            addStartNums = _RankUpInfo.NbXPEarn;
            m_Rank.sprite = _RankUpInfo.Current.SpriteRank;
            // The label is built from the localized rank step plus the division number. JieWei
            // then converts it if it matches one of its English or short forms.
            m_RankName.text = RunTimeLocalization.GetRank(_RankUpInfo.Current.RankStep) + " " + _RankUpInfo.Current.RankDivision;
            Debug.Log("阶位" + m_RankName.text);
            JieWei();
            Debug.Log("阶位1" + m_RankName.text);
            m_RankBanner.color = _RankUpInfo.Current.RankColor;
            m_PopUpRanking.SetActive(true);
            m_RankAnimator.Play("Idle");

            yield return new WaitForSecondsRealtime(0.2f);
            // Finally saves new ranking.
            m_Final = _RankUpInfo.Final;

            // Display earned xp progress
            float progress = _RankUpInfo.Current.Progress;
            // Fills from the old progress up to a full bar, one 0.005 step per frame. The last
            // value may pass 1 by less than one step.
            while (progress < 1.0f)
            {
                progress += c_FillProgressBarSpeed;
                m_ProgressBarFinal.value = progress;
                yield return new WaitForEndOfFrame();
            }

            // Rank earned so notify
            m_RankAnimator.Play("Progress");
            yield return new WaitForSecondsRealtime(0.5f);
            SingletonMB<CameraShake>.Instance.Shake(CameraShake.ShakePower.Heavy); // Rank earned so notify
            // Both bars are zeroed before the new rank appears, so the next fill starts from an
            // empty bar.
            m_ProgressBarFinal.value = 0;
            m_ProgressBarCurrent.value = 0;
            m_RankBanner.color = _RankUpInfo.Final.RankColor;
            m_Camera.m_FxRankUp.Play();
            m_RankName.text = RunTimeLocalization.GetRank(_RankUpInfo.Final.RankStep) + " " + _RankUpInfo.Final.RankDivision;
            Debug.Log("阶位" + m_RankName.text);
            JieWei();
            Debug.Log("阶位1" + m_RankName.text);
            yield return new WaitForSecondsRealtime(1.0f);

            // Update new value of the progress bar
            progress = 0;
            while (progress < _RankUpInfo.Final.Progress)
            {
                progress += c_FillProgressBarSpeed;
                m_ProgressBarFinal.value = progress;
                yield return new WaitForEndOfFrame();
            }
            yield return new WaitForSecondsRealtime(0.5f);
            addSliderVal = _RankUpInfo.Final.Progress; //赠送星星的计算
            if (isAddGems) //避免升级时已获得双倍奖励
            {
                m_CristauxPop_Up.SetActive(true);
                DisplayEarnCristaux(true);
                m_CxEarned.text = "+" + 10;
                SingletonMB<CurrencyView>.Instance.DisplayEarnCurrency(true);
                // This only displays the gain: it reads the currency already held in UserInfo and
                // counts up from ten less. For example, 150 gems animates from 140 to 150; nothing
                // here adds the 10 gems.
                int finalNumGems = SingletonMB<UserInfo>.Instance.Currency;
                int startNumGems = finalNumGems - 10;
                SingletonMB<CurrencyView>.Instance.SetCurrency(startNumGems, finalNumGems, true);
            }
            // After one more second, the currency counter and crystal animation return to idle
            // whether or not the bonus was shown.
            yield return new WaitForSecondsRealtime(1.0f);
            SingletonMB<CurrencyView>.Instance.DisplayEarnCurrency(false);
            DisplayEarnCristaux(false);
        }

        /// <summary>
        /// Same-rank sequence: shows the old rank with its name, plus its ChampionLevel when that
        /// is non-zero, then after 0.2 s fills the final bar from the old to the new progress. The
        /// fill runs only when Current.Rank equals Final.Rank; otherwise the bar stays as it was
        /// and only addSliderVal is updated. Example: progress 0.3 to 0.45 takes 30 frames.
        /// </summary>
        private IEnumerator XpProgression(RankUpInfo _RankUpInfo)
        {
            isAbleAddGems = false;
            m_CristauxPop_Up.SetActive(false);

            // Display previous rank with previous progress
            m_ProgressBarCurrent.value = _RankUpInfo.Current.Progress;
            m_XPEarned.text = "+" + _RankUpInfo.NbXPEarn;
            addStartNums = _RankUpInfo.NbXPEarn;
            m_Rank.sprite = _RankUpInfo.Current.SpriteRank;

            string _RankName = _RankUpInfo.Current.RankName;
            if (_RankUpInfo.Current.ChampionLevel != 0)
                _RankName += " " + _RankUpInfo.Current.ChampionLevel;
            m_RankName.text = _RankName;
            Debug.Log("阶位" + m_RankName.text);
            JieWei();
            Debug.Log("阶位1" + m_RankName.text);
            m_RankBanner.color = _RankUpInfo.Current.RankColor;
            m_PopUpRanking.SetActive(true);
            m_RankAnimator.Play("Idle");

            yield return new WaitForSecondsRealtime(0.2f);
            // Finally saves new ranking.
            m_Final = _RankUpInfo.Final;

            // Display earned xp progress
            if (_RankUpInfo.Current.Rank == _RankUpInfo.Final.Rank)
            {
                float progress = _RankUpInfo.Current.Progress;
                while (progress < _RankUpInfo.Final.Progress)
                {
                    progress += c_FillProgressBarSpeed;
                    m_ProgressBarFinal.value = progress;
                    yield return new WaitForEndOfFrame();
                }
            }
            addSliderVal = _RankUpInfo.Final.Progress;
        }

        /// <summary>
        /// Rewrites m_RankName into the Chinese tier name with an Arabic digit. Its inputs are
        /// English labels with Roman numerals, written either as the single characters Ⅰ Ⅱ Ⅲ or as
        /// ASCII I II III, and the short silver labels. The checks run in sequence on the current
        /// text, and a converted label matches none of them, so running it again changes nothing;
        /// that is why Update can call it every frame. Labels outside these sets, including every
        /// champion label, pass through unchanged.
        /// </summary>
        public  void JieWei()
        {
            if (m_RankName.text == "Bronze Ⅰ")
            {
                m_RankName.text = "青铜 1";
            }
            if (m_RankName.text == "Bronze Ⅱ")
            {
                m_RankName.text = "青铜 2";
            }
            if (m_RankName.text == "Bronze Ⅲ")
            {
                m_RankName.text = "青铜 3";
            }
            if (m_RankName.text == "Silver Ⅰ")
            {
                m_RankName.text = "白银 1";
            }
            if (m_RankName.text == "银 1")
            {
                m_RankName.text = "白银 1";
            }
            if (m_RankName.text == "银 2")
            {
                m_RankName.text = "白银 2";
            }
            if (m_RankName.text == "银 3")
            {
                m_RankName.text = "白银 3";
            }
            if (m_RankName.text == "Silver Ⅱ")
            {
                m_RankName.text = "白银 2";
            }
            if (m_RankName.text == "Silver Ⅲ")
            {
                m_RankName.text = "白银 3";
            }
            if (m_RankName.text == "银 3")
            {
                m_RankName.text = "白银 3";
            }
            if (m_RankName.text == "Gold Ⅰ")
            {
                m_RankName.text = "黄金 1";
            }
            if (m_RankName.text == "Gold Ⅱ")
            {
                m_RankName.text = "黄金 2";
            }
            if (m_RankName.text == "Gold Ⅲ")
            {
                m_RankName.text = "黄金 3";
            }
            if (m_RankName.text == "Platinum Ⅱ")
            {
                m_RankName.text = "白金 2";
            }
            if (m_RankName.text == "Platinum Ⅰ")
            {
                m_RankName.text = "白金 1";
            }
            if (m_RankName.text == "Platinum Ⅲ")
            {
                m_RankName.text = "白金 3";
            }
            if (m_RankName.text == "Diamond Ⅰ")
            {
                m_RankName.text = "钻石 1";
            }
            if (m_RankName.text == "Diamond Ⅱ")
            {
                m_RankName.text = "钻石 2";
            }
            if (m_RankName.text == "Diamond Ⅲ")
            {
                m_RankName.text = "钻石 3";
            }
            if (m_RankName.text == "Challenger Ⅰ")
            {
                m_RankName.text = "挑战者 1";
            }
            if (m_RankName.text == "Challenger Ⅱ")
            {
                m_RankName.text = "挑战者 2";
            }
            if (m_RankName.text == "Challenger Ⅲ")
            {
                m_RankName.text = "挑战者 3";
            }
           if (m_RankName.text == "Bronze I")
            {
                m_RankName.text = "青铜 1";
            }
            if (m_RankName.text == "Bronze II")
            {
                m_RankName.text = "青铜 2";
            }
            if (m_RankName.text == "Bronze III")
            {
                m_RankName.text = "青铜 3";
            }
            if (m_RankName.text == "Silver I")
            {
                m_RankName.text = "白银 1";
            }
            if (m_RankName.text == "银 1")
            {
                m_RankName.text = "白银 1";
            }
            if (m_RankName.text == "银 2")
            {
                m_RankName.text = "白银 2";
            }
            if (m_RankName.text == "银 3")
            {
                m_RankName.text = "白银 3";
            }
            if (m_RankName.text == "Silver II")
            {
                m_RankName.text = "白银 2";
            }
            if (m_RankName.text == "Silver III")
            {
                m_RankName.text = "白银 3";
            }
            if (m_RankName.text == "银 3")
            {
                m_RankName.text = "白银 3";
            }
            if (m_RankName.text == "Gold I")
            {
                m_RankName.text = "黄金 1";
            }
            if (m_RankName.text == "Gold II")
            {
                m_RankName.text = "黄金 2";
            }
            if (m_RankName.text == "Gold III")
            {
                m_RankName.text = "黄金 3";
            }
            if (m_RankName.text == "Platinum I")
            {
                m_RankName.text = "白金 1";
            }
            if (m_RankName.text == "Platinum II")
            {
                m_RankName.text = "白金 2";
            }
            if (m_RankName.text == "Platinum III")
            {
                m_RankName.text = "白金 3";
            }
            if (m_RankName.text == "Diamond I")
            {
                m_RankName.text = "钻石 1";
            }
            if (m_RankName.text == "Diamond II")
            {
                m_RankName.text = "钻石 2";
            }
            if (m_RankName.text == "Diamond III")
            {
                m_RankName.text = "钻石 3";
            }
            if (m_RankName.text == "Challenger I")
            {
                m_RankName.text = "挑战者 1";
            }
            if (m_RankName.text == "Challenger II")
            {
                m_RankName.text = "挑战者 2";
            }
            if (m_RankName.text == "Challenger III")
            {
                m_RankName.text = "挑战者 3";
            }

        }
    }
}
