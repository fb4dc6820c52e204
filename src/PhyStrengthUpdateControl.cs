/*
 * Keeps a stamina label current by re-estimating stamina once per second from the last server
 * value plus one point per 360 seconds elapsed, capped at the maximum, and writing "now/max".
 * Values already above the maximum are shown uncapped and wrapped in NGUI colour markup. UpdatePs
 * is public, so other code can force a refresh between ticks.
 */
using UnityEngine;
using System.Collections;

public class PhyStrengthUpdateControl : MonoBehaviour
{
	const int UPDATE_TIME_SPACING = 360;

	public UILabel m_labPhyStrengthNum;
    
	void Awake ()
	{

	}

	void OnEnable ()
	{
        StartCoroutine(StartCalculatePs());
	}

    IEnumerator StartCalculatePs()
    {
        while (true)
        {
            UpdatePs();

            yield return new WaitForSeconds(1f);
        }
    }

    public void UpdatePs()
    {
        int nowPhyStrength = PlayerPhysicalStrengthManager.Instance.NowServerPlayerPhyStrength;
        int maxPhyStrength = PlayerManager.me.playerMaxPhysicalStrength;
        int lastUpdateTime = PlayerPhysicalStrengthManager.Instance.LastUpdatePhyStrengthTime;

        int AddTime = (int)TimeManager.instance.GetTimeInterval(lastUpdateTime);

        if (nowPhyStrength < maxPhyStrength)
        {
            nowPhyStrength += AddTime / UPDATE_TIME_SPACING;

            if (nowPhyStrength >= maxPhyStrength)
            {
                nowPhyStrength = maxPhyStrength;
            }

			m_labPhyStrengthNum.text = nowPhyStrength.ToString()+"/" + maxPhyStrength.ToString();
        }
        else if (nowPhyStrength > maxPhyStrength)
        {
			m_labPhyStrengthNum.text = "[03e2fc]"+nowPhyStrength.ToString()+"[-]"+"/" + maxPhyStrength.ToString();
        }
        else
        {
			m_labPhyStrengthNum.text = nowPhyStrength.ToString()+"/" + maxPhyStrength.ToString();
        }

        // The estimate is written back to the player only once a server update time exists.
        if (lastUpdateTime > 0)
        {
            PlayerManager.me.playerPhysicalStrength = nowPhyStrength;
        }
    }
}
