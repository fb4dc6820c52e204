/*
 * Panel subclass with no members of its own.
 */
using UnityEngine;
using PureMVC.Patterns;
using PureMVC.Interfaces;
using JZWLEngine.Managers;
using NetProtocol;

public class SocialPanel : Panel
{
}
