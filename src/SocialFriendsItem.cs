/*
 * MonoBehaviour component with no fields or methods.
 */
using UnityEngine;
using NetProtocol;

public class SocialFriendsItem : MonoBehaviour {




}
