/// <summary>
/// An announcement as shown by the announcement panel, made from the server's AnouncementDown.
/// </summary>
[System.Serializable]
public class AnnouncementTplItem
{
    public int id;
    public string pic_id;
    public int pic_position;
    public AnnouncementType type;
    public string effect;
    public int isOpen;
    public string begintime;
    public string endtime;
}
