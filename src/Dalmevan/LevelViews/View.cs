namespace Dalmevan.LevelViews
{
    using UnityEngine;

    /// <summary>
    /// Base of the screens: follows the game phase (subclasses override OnGamePhaseChanged) and shows
    /// or hides itself through the CanvasGroup on its object. Starts hidden.
    /// </summary>
    public class View<T> : SingletonMB<T> where T : MonoBehaviour
    {
        protected FSMManager m_FsmManager;
        protected bool m_Visible;

        #region Monobehaviours

        protected virtual void Awake()
        {
            m_FsmManager = FSMManager.Instance;
            m_FsmManager.onGamePhaseChanged += OnGamePhaseChanged;
            SetVisible(false);
        }

        protected virtual void Update()
        {
        }

        #endregion

        protected virtual void OnGamePhaseChanged(GamePhase _GamePhase)
        {
        }

        public virtual void Show()
        {
            SetVisible(true);
        }

        public virtual void Hide()
        {
            SetVisible(false);
        }

        private void SetVisible(bool _Visible)
        {
            m_Visible = _Visible;
            CanvasGroup l_Group = GetComponent<CanvasGroup>();
            if (l_Group == null)
            {
                l_Group = gameObject.AddComponent<CanvasGroup>();
            }
            l_Group.alpha = _Visible ? 1f : 0f;
            l_Group.interactable = _Visible;
            l_Group.blocksRaycasts = _Visible;
        }

        /// <summary>
        /// Seconds as "m:ss", e.g. 75 gives "1:15". Negative values show as "0:00".
        /// </summary>
        protected string ToMinutes(int _Seconds)
        {
            _Seconds = System.Math.Max(0, _Seconds);
            return string.Format("{0}:{1:00}", _Seconds / 60, _Seconds % 60);
        }
    }
}
