/*
 * Receives announcement data from the server and keeps both the raw array and a list of template
 * items converted from it. Callers read these through the public fields.
 */
using NetProtocol;
using System.Collections.Generic;
using UnityEngine;
using JZWLEngine.Managers;
using JZWLEngine.Net.Protocol;


public class AnnouncementManager
{
    private static AnnouncementManager _instance = new AnnouncementManager();
    public AnouncementDown[] annouDown;
    public List<AnnouncementTplItem> annouTpl = new List<AnnouncementTplItem>();
    public static AnnouncementManager instance
    {
        get
        {
            return _instance;
        }
    }



    public void Init()
    {
        ProtocolManager.AddListener<PtAction<AnouncementDown[]>>(17003, _OnAnnouncementInfoUpdate);
    }
    /// <summary>
    /// On a nonzero error code, both the raw array and the converted list keep their previous
    /// contents.
    /// </summary>
    private void _OnAnnouncementInfoUpdate(int errorcode, AnouncementDown[] args)
    {
        if (errorcode == 0)
        {
            annouDown = args;
            _DownToTpl();
        }
    }



    /// <summary>
    /// Copies each field one-to-one and casts the numeric type to AnnouncementType. annouDown must
    /// be non-null here, or reading Length throws.
    /// </summary>
    private void _DownToTpl()
    {
        annouTpl.Clear();

        for (int i = 0; i < annouDown.Length; i++)
        {
            AnnouncementTplItem temp = new AnnouncementTplItem();
            temp.id = annouDown[i].id;
            temp.pic_id = annouDown[i].pic_id;
            temp.pic_position = annouDown[i].pic_position;
            temp.type = (AnnouncementType)annouDown[i].type;
            temp.effect = annouDown[i].effect;
            temp.isOpen = annouDown[i].isOpen;
            temp.begintime = annouDown[i].begintime;
            temp.endtime = annouDown[i].endtime;
            // Items are appended to annouTpl; the list is cleared at the start of this method.
            annouTpl.Add(temp);
        }

    }







}
