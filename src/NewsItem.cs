/*
 * Renders one news entry from a Get_msgDown message and, for entries with subtype 2, turns a tap
 * into a SHARE_REWARD notification that carries the message. UpdateNews fills the labels, sizes
 * the background to the content and sets a relative-age label.
 */
using JZWLEngine.Managers;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using UnityEngine;
using NetProtocol;

public class NewsItem : MonoBehaviour
{
    public UILabel name;
    public UILabel content;
    public UILabel level;
    public UILabel time; 
    public UISprite imgItem;
    public UISprite bg;

    private Get_msgDown _news;



    public ChatProxy proxy
    {
        get
        {
            return Facade.Instance.RetrieveProxy(ChatProxy.NAME) as ChatProxy;
        }
    }

    void Awake()
    {
        // Subscribed once in Awake and removed in OnDestroy.
        Pool.GetComponent<UIEventListener>(this.gameObject).onClick += _OnClickRead;
    }
    void _OnClickRead(GameObject go)
    {
        if (_news.subtype ==2)
        {
            Facade.Instance.SendNotification("SHARE_REWARD", _news);
        }
    }
    public void UpdateNews(Get_msgDown news)
    {
        if (news != null)
        {
            this._news = news;
            imgItem.spriteName = news.icon;
            name.text = news.name;
            level.text = news.level.ToString();

           
            if (news.subtype == 2)
            {
                // Subtype 2 builds its text from the localized vs_name template with both names
                // and the content.
                content.text = OTManager.Get("vs_name", news.name, news.nametwo, news.content);
            }
            else
            { content.text = news.content; }
            this.bg.height = content.height + 66;
            // Each unit is a truncated division of the same second count. Example: 7200 seconds
            // gives Min 120, Hour 2 and Day 0, so the label uses chat_time3 with 2.
            int Sec = (int)TimeManager.instance.GetTimeInterval(news.time);
            int Min = Sec / 60;
            int Hour = Sec / 3600;
            int Day = Sec / (24 * 3600);
            int Year = Sec / (365 * 24 * 3600);

            if (Min < 1)
            { time.text = OTManager.Get("chat_time1"); }
            else if (Hour < 1)
            { time.text = OTManager.Get("chat_time2", Min.ToString()); }
            else if (Day < 1)
            { time.text = OTManager.Get("chat_time3", Hour.ToString()); }
            else if (Year < 1)
            { time.text = OTManager.Get("chat_time4", Day.ToString()); }
        }
    }

    private void OnDestroy()
    {
        Pool.GetComponent<UIEventListener>(this.gameObject).onClick -= _OnClickRead;
    }
}
