/*
 * Shows one reward entry: the icon sprite is set by name and the label reads "x" plus the count,
 * so 5 shows as "x5".
 */
using UnityEngine;
using JZWLEngine.Managers;
using PureMVC.Patterns;
using NetProtocol;

public class AlertItem : MonoBehaviour
{
    public UISprite icon;
    public UILabel text;

    void Awake()
    {
    }

    public void UpdateItem(string iconItem, int sum)
    {
        icon.spriteName = iconItem;
        text.text = "x" + sum.ToString();
    }

    public TaskProxy proxy
    {
        get { return Facade.Instance.RetrieveProxy(TaskProxy.NAME) as TaskProxy; }
    }

    void OnDestroy()
    {
        
    }
}
