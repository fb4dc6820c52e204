using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using JZWLEngine.Managers;
using Net;
using NetProtocol;
using NetRequest;
using NetResponse;

/// <summary>
/// Has no members yet.
/// </summary>
public class SocialPanel : Panel
{
}
