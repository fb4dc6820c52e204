/*
 * A Scene that only adds birthPos, a Transform set in the inspector.
 */
using UnityEngine;
using JZWLEngine;
using JZWLEngine.Managers;
using NetProtocol;
using PureMVC.Interfaces;
using PureMVC.Patterns;

public class GuildScene : Scene {
	public Transform birthPos;
}
