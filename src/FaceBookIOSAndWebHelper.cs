/*
 * Declares a FaceBookHelper subclass that adds no members of its own.
 */
using UnityEngine;
using Facebook;
using LitJson;

public class FaceBookIOSAndWebHelper : FaceBookHelper
{
}
