using UnityEngine;
using NetResponse;
using NetProtocol;

/// <summary>
/// Has no members yet.
/// </summary>
public class SocialFriendsItem : MonoBehaviour {




}
