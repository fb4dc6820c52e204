/*
 * MonoBehaviour component with no fields or methods.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;

public class SocialFriendsPanel : MonoBehaviour {


}
