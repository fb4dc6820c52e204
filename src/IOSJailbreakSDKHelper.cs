/*
 * Declares a MonoBehaviour component that adds no fields or methods.
 */
using UnityEngine;
using JZWLEngine;

public class IOSJailbreakSDKHelper : MonoBehaviour
{

}
