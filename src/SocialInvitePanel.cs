using UnityEngine;
using Net;
using NetRequest;
using NetProtocol;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using NetResponse;

/// <summary>
/// Has no members yet.
/// </summary>
public class SocialInvitePanel : MonoBehaviour
{
}
