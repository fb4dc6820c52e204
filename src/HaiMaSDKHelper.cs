using UnityEngine;
using Mitavio.Tools;
using LitJson;
using Mitavio.Platform;
using JZWLEngine;

/// <summary>
/// Component with no members.
/// </summary>
public class HaiMaSDKHelper : MonoBehaviour
{

}
