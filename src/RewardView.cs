/*
 * Reward popup that sets its title and description for one of three outcomes: a currency reward, a
 * no-ads purchase or a failed purchase. It turns the currency icon on or off and shows itself. The
 * continue button hides it.
 */
using UnityEngine;
using Dalmevan.LevelViews;
using UnityEngine.UI;

public class RewardView : View<RewardView>
{
    public Text m_TitleText;
    public Text m_DescText;
    public GameObject m_CurrencyGo;
    public Image m_CurrencyImage;

    public void SetReward(int _Reward)
    {
        m_TitleText.text = "你的收到了";
        m_DescText.text = _Reward.ToString();
        m_CurrencyGo.SetActive(true);

        Show();
    }

    public void SetNoAds()
    {
        m_TitleText.text = "NO-ADS PURCHASED!";
        m_DescText.text = "OK";
        m_CurrencyGo.SetActive(false);

        Show();
    }

    public void SetFailed()
    {
        m_TitleText.text = "购买失败";
        m_DescText.text = "OK";
        m_CurrencyGo.SetActive(false);

        Show();
    }

    public void OnContinueButton()
    {
        Debug.Log("隐藏奖励信息");
        Hide();
    }

    public void OnCloseInfo()
    {
        // This handler only logs; unlike OnContinueButton it does not hide the view.
        Debug.Log("隐藏奖励信息");
    }
}
