/// <summary>
/// A Facebook share setting; FaceBookHelper keeps these but reads none of their fields.
/// </summary>
[System.Serializable]
public class FaceBookConfigTplItem
{
}
