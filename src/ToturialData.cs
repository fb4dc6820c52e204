/// <summary>
/// Serializable description of one guide step; battle entries are matched by turn, appearance time
/// and step. It holds layout for each dialog widget: positions, sizes, rotations, sprite names and
/// show toggles. It also holds the text, flags that end the guide when the step opens or closes or
/// let any click continue, and the type and step to show next. In the battle panel a nextStep of 0
/// means no follow-up. canHitOtherArea defaults to true.
/// </summary>
[System.Serializable]
public class ToturialData
{
    public int turnID;
    public AppearTime appearTime;
    public ToturialType type;
    public int step;
    public bool overToturialAtOpen;
    public bool overToturialAtClose;
    public bool canHitEveryThingToContinue;
    public ToturialType nextType;
    public int nextStep;
    public bool maskEnable;
    public UnityEngine.Vector3 maskPosition;
    public UnityEngine.Vector2 maskArea;
    public UnityEngine.Vector2 hitArea;
    public string content;
    public UnityEngine.Vector3 contentPosition;
    public UnityEngine.Vector2 contentArea;
    public string name;
    public UnityEngine.Vector3 namePosition;
    public bool isNameShow;
    public UnityEngine.Vector3 nameBgPosition;
    public bool isNameBgShow;
    public string contentBg;
    public UnityEngine.Vector3 imgContentPosition;
    public UnityEngine.Vector3 imgContentRotation;
    public UnityEngine.Vector2 imgContentArea;
    public string photo;
    public UnityEngine.Vector3 photoPosition;
    public UnityEngine.Vector3 photoScale;
    public UnityEngine.Vector2 photoArea;
    public bool handEnable;
    public UnityEngine.Vector3 handPosition;
    public UnityEngine.Vector3 handRotation;
    public bool isAccossToturialEnable;
    public bool isHandAnchorEnable;
    public int handAnchorSide;
    public UnityEngine.Vector2 handRelativeOffset;
    public UnityEngine.Vector2 handPixelOffset;
    public bool isMaskAnchorEnable;
    public int maskAnchorSide;
    public UnityEngine.Vector2 maskRelativeOffset;
    public UnityEngine.Vector2 maskPixelOffset;

    public bool canHitOtherArea = true;
}
