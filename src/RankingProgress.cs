/*
 * Fills a rank panel with the player's current rank from RankingManager. The label is the
 * localized tier name followed by the division, and that exact string picks the icon from the
 * exponet array. The XP text and the slider show the XP inside the current rank against what the
 * rank takes.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingProgress : MonoBehaviour
{
    [SerializeField]
    private Image m_Icon;
    [SerializeField]
    private Image m_Banner;
    [SerializeField]
    private Slider m_ProgressBar;
    [SerializeField]
    private Text m_XpText;
    [SerializeField]
    private Text m_RankText;


    private RankingManager m_RankingManager;
	public Sprite[] exponet;
    private void Awake()
    {
        instance = this;
        m_RankingManager = RankingManager.Instance;
    }

    public static RankingProgress instance;
    
    public void DisplayRank()
    {
        RankingInfo lInfo = m_RankingManager.CurrentRank();

        // The label is matched literally, so an icon is chosen only when the localization returns
        // one of the strings below. Any other text leaves the previous sprite in place.
        string rank = RunTimeLocalization.GetRank(lInfo.RankStep)+" "+ lInfo.RankDivision;
		m_RankText.text = rank;
		switch (rank)
    {
			case "青铜 1":
				// Sprites are ordered tier by tier, divisions 1 to 3, so exponet needs at least 21
				// entries.
				m_Icon.sprite = exponet[0];
				break;
			case "青铜 2":
				m_Icon.sprite = exponet[1];
				break;
			case "青铜 3":
				m_Icon.sprite = exponet[2];
				break;
			case "银 1":
				m_Icon.sprite = exponet[3];
				// For these three labels the shown text is also rewritten, while the case still
				// matches on the localized label.
				m_RankText.text = "白银 1";
				break;
			case "银 2":
				m_Icon.sprite = exponet[4];
				m_RankText.text = "白银 2";
				break;
			case "银 3":
				m_Icon.sprite = exponet[5];
				m_RankText.text = "白银 3";
				break;
			case "黄金 1":
				m_Icon.sprite = exponet[6];
				break;
			case "黄金 2":
				m_Icon.sprite = exponet[7];
				break;
			case "黄金 3":
				m_Icon.sprite = exponet[8];
				break;
			case "白金 1":
				m_Icon.sprite = exponet[9];
				break;
			case "白金 2":
				m_Icon.sprite = exponet[10];
				break;
			case "白金 3":
				m_Icon.sprite = exponet[11];
				break;
			case "钻石 1":
				m_Icon.sprite = exponet[12];
				break;
			case "钻石 2":
				m_Icon.sprite = exponet[13];
				break;
			case "钻石 3":
				m_Icon.sprite = exponet[14];
				break;
			case "挑战者 1":
				m_Icon.sprite = exponet[15];
				break;
			case "挑战者 2":
				m_Icon.sprite = exponet[16];
				break;
			case "挑战者 3":
				m_Icon.sprite = exponet[17];
				break;
			case "王者 1":
				m_Icon.sprite = exponet[18];
				break;
			case "王者 2":
				m_Icon.sprite = exponet[19];
				break;
			case "王者 3":
				m_Icon.sprite = exponet[20];
				break;
        }
		m_XpText.text = lInfo.Xp + "/" + lInfo.XpToReach;
        // Progress is Xp / XpToReach, so 50 of 300 sets the slider to about 0.17.
        m_ProgressBar.value = lInfo.Progress;
    }
}
