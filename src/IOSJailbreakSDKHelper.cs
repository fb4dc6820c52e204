using UnityEngine;
using Mitavio.Tools;
using ZALMERIOEngine;

/// <summary>
/// Component with no members.
/// </summary>
public class IOSJailbreakSDKHelper : MonoBehaviour
{

}
