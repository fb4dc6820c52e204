using UnityEngine;
using Net;
using NetRequest;
using NetResponse;
using PureMVC.Patterns;
using PureMVC.Interfaces;

/// <summary>
/// Has no members yet.
/// </summary>
public class SocialFriendsPanel : MonoBehaviour {


}
