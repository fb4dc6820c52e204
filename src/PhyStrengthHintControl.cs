/*
 * Fills the stamina hint panel: purchases used against the VIP limit, time until the next stamina
 * point, time until full, and the current clock. OnEnable writes the purchase count once and
 * starts a once-per-second loop that estimates current stamina from the last server value plus one
 * point per 360 seconds elapsed. When the estimate reaches the player's maximum the loop swaps the
 * timers for the full label, and m_bShowTime remembers which of the two is showing so each is
 * switched only on a change.
 */
using UnityEngine;
using System.Collections;
using Config;
using PureMVC.Interfaces;
using JZWLEngine.Managers;
using System;
using NetProtocol;

public class PhyStrengthHintControl : MonoBehaviour
{
	/// <summary>
	/// Seconds per regenerated stamina point.
	/// </summary>
	const int UPDATE_TIME_SPACING = 360;

	public UILabel m_labNowTime;
	public UILabel m_labNextStrengthTime;
	public UILabel m_labAllStrengthTime;
	public UILabel m_labBuyStrengthNum;
	public GameObject m_ObjShowTime;
    public UILabel m_labFullStrength;
    private bool m_bShowTime;

	void Start ()
	{
        m_labFullStrength.gameObject.SetActive(false);
        m_bShowTime = true;
	}


	void OnEnable ()
	{
		int VipLevel = PlayerManager.me.playerVipLevel;
		// The VIP template row indexed by VIP level gives how many stamina purchases are allowed;
		// e.g. 2 bought of 5 shows 2/5.
		int maxIntavalData = TPLManager.instance.vipTplItems [VipLevel].can_buy_phy_strength;
		int nowIntavalData = PlayerManager.me.playerexchangePs;

		m_labBuyStrengthNum.text = nowIntavalData.ToString () + "/" + maxIntavalData.ToString ();

        StartCoroutine(StartCalculatePs());
	}

    IEnumerator StartCalculatePs()
    {
        while (true)
        {
            int nowPhyStrength = PlayerPhysicalStrengthManager.Instance.NowServerPlayerPhyStrength;
            int maxPhyStrength = PlayerManager.me.playerMaxPhysicalStrength;
            int lastUpdateTime = PlayerPhysicalStrengthManager.Instance.LastUpdatePhyStrengthTime;

            int AddTime = (int)TimeManager.instance.GetTimeInterval(lastUpdateTime);
            if (nowPhyStrength < maxPhyStrength)
            {
                // Whole intervals only: 700 seconds elapsed adds 1 point, and the 340 leftover
                // seconds count toward the next.
                nowPhyStrength += AddTime / UPDATE_TIME_SPACING;

                if (nowPhyStrength >= maxPhyStrength)
                {
                    nowPhyStrength = maxPhyStrength;
                }
            }

            if (nowPhyStrength >= maxPhyStrength)
            {
                if (m_bShowTime)
                {
                    m_labFullStrength.gameObject.SetActive(true);
                    m_ObjShowTime.SetActive(false);
                    m_bShowTime = false;
                }
            }
            else
            {
                if (!m_bShowTime)
                {

                    m_labFullStrength.gameObject.SetActive(false);
                    m_ObjShowTime.SetActive(true);
                    m_bShowTime = true;
                }
                // The remaining amount is measured against the partially regenerated value, which
                // already includes the elapsed full intervals. For example, with max 10, server
                // value 7 and 400s elapsed, the current value is 8, so this gives 2*360-40=680.
                int AllNeedTime = (maxPhyStrength - nowPhyStrength) * UPDATE_TIME_SPACING - AddTime % UPDATE_TIME_SPACING;
                m_labAllStrengthTime.text = ChangeTimeToString(AllNeedTime);

                // Seconds left in the current interval, e.g. 400 elapsed gives 360-40=320.
                int nextPhyStrength = UPDATE_TIME_SPACING - AddTime % UPDATE_TIME_SPACING;
                m_labNextStrengthTime.text = ChangeTimeToString(nextPhyStrength);
            }

            DateTime NowTime = TimeManager.instance.GetNowTime();
            m_labNowTime.gameObject.SetActive(true);
            m_labNowTime.text = ChangeTimeToString(NowTime.Hour, NowTime.Minute, NowTime.Second);

            yield return new WaitForSeconds(1f);
        }
    }


	/// <summary>
	/// Formats seconds as hh:mm:ss with two-digit padding, e.g. 3725 gives 01:02:05; hours above 99
	/// keep all their digits.
	/// </summary>
	string ChangeTimeToString (int changeTime)
	{
		string returnString = string.Empty;
		int h = changeTime / 3600;
		int m = (changeTime % 3600) / 60;
		int s = changeTime % 60;
		returnString = string.Format ("{0}:{1}:{2}", h.ToString().PadLeft(2, '0'), m.ToString().PadLeft(2, '0'), s.ToString().PadLeft(2, '0'));

		return returnString;
	}

	string ChangeTimeToString (int h, int m, int s)
	{
		string returnString = string.Empty;
		returnString = string.Format ("{0}:{1}:{2}", h.ToString().PadLeft(2, '0'), m.ToString().PadLeft(2, '0'), s.ToString().PadLeft(2, '0'));
		return returnString;
	}
}
