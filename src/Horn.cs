/*
 * Wires up the horn notice feature and keeps its recent text. The module registers a mediator and
 * a proxy when it starts and removes both by name when disposed. The proxy listens for
 * HornManager's system notice, turns the current notice into text and keeps only the latest five
 * messages.
 */
using JZWLEngine.Managers.Helper;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using PureMVC.Core;
using System;
using System.Collections.Generic;
using UnityEngine;
using JZWLEngine.Managers;
using JZWLEngine;

public class HornMoudule : BaseModule
{

    public HornMoudule() :
        base()
    {

    }

    protected override void _Start()
    {
        facade.RegisterMediator(new HornMediator());
        facade.RegisterProxy(new HornProxy());
    }


    protected override void _Dispose()
    {
        facade.RemoveMediator(HornMediator.NAME);
        facade.RemoveProxy(HornProxy.NAME);
    }
}

public class HornNotes
{
    public const string SYSTEM_NOTICE = "SYSTEM_NOTICE",
                        SHOW_HORN_PANEL = "SHOW_HORN_PANEL";
}
public class HornProxy : PureMVC.Patterns.Proxy
{
    public static string NAME = "HornProxy";
    public string txtHorn;
    /// <summary>
    /// Newest message is last. The list is capped at five entries, and the oldest entry is dropped
    /// first.
    /// </summary>
    public List<string> txtSave = new List<string>();
    private int i = 4;
    private bool switched = true;

    public HornProxy()
        : base(NAME)
    {

}
    public override void OnRegister()
    {
        EventManager.AddListener<System.Action>(HornManager.instance, HornManager.SYSTEM_NOTICE, _OnHornUpdates);
    }


    /// <summary>
    /// Null text is ignored. When five entries are already held, index 0 is removed before the new
    /// text is appended, so the count stays at five.
    /// </summary>
    private void UpdateHornTxt(string txt)
    {
        if (txt != null)
        {
            if (txtSave != null && txtSave.Count >= 5)
            {
                txtSave.RemoveAt(0);
            }
            txtSave.Add(txt);
        }
    }

    /// <summary>
    /// Fills the notice template by replacing "#1", "#2" and so on with the matching params. For
    /// example, "#1 won #2" with params [A, 3] becomes "A won 3".
    /// </summary>
    void _OnHornUpdates()
    {
        string txt = null;
        HornList tpl = HornManager.instance.GetHorn(HornManager.instance.horn.notice_id);
        txt = tpl.content;
        for (int i = 0; i < HornManager.instance.horn.notice_params.Length; i++)
        {
            txt = txt.Replace("#" + (i + 1), HornManager.instance.horn.notice_params[i].ToString());
        }
        UpdateHornTxt(txt);
    }


    public override void OnRemove()
    {
        EventManager.RemoveListener<System.Action>(HornManager.instance, HornManager.SYSTEM_NOTICE, _OnHornUpdates);
    }



}
