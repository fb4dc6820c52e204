/*
 * Invite list entry that adds its click handler on enable and removes it on disable. The update
 * and click methods are empty.
 */
using UnityEngine;
using NetProtocol;

public class SocialInviteItem : MonoBehaviour
{
    public UITexture Icon;
    public UILabel name;
    string faceBookUserId;


    public void UpdateSocialInviteItem(GetFriendMsgDown playerInfo)
    {
    }

    /// <summary>
    /// Assigns only to the ref argument, because the parameter shadows the Icon field, which stays
    /// unchanged.
    /// </summary>
    private void SetValueToIcon(Texture Tex, ref Texture Icon)
    {
        Icon = Tex;
    }

    private void OnEnable()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick += _OnInviteBtnClick;
    }

    private void OnDisable()
    {
        Pool.GetComponent<UIEventListener>(gameObject).onClick -= _OnInviteBtnClick;
    }

    void _OnInviteBtnClick(GameObject go)
    {
    }
    void OnDestroy()
    {
        Icon = null;
    }
}
