/*
 * MonoBehaviour component with no fields or methods.
 */
using UnityEngine;
using NetProtocol;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class SocialInvitePanel : MonoBehaviour
{
}
