/*
 * Declares a MonoBehaviour component that adds no fields or methods.
 */
using UnityEngine;
using LitJson;
using JZWLEngine;

public class HaiMaSDKHelper : MonoBehaviour
{

}
