/*
 * Holds inspector references for the battle scene: background, mask, edge anchors and both sides'
 * hero slot positions.
 */
using UnityEngine;
using System.Collections.Generic;
using PureMVC.Patterns;
using JZWLEngine.Managers;

public class DotaScene : MonoBehaviour
{
		public GameObject bg;
		public Transform bgContainer;
		public tk2dSprite mask;
		public Transform anchorL;
		public Transform anchorR;

		public List<Transform> myPositions;
		public List<Transform> oppPositions;
}
