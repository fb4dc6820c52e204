// Stand-in for the Chartboost ad SDK: the component shows no ads.
using UnityEngine;

namespace ChartboostSDK
{
	public class Chartboost : MonoBehaviour
	{
	}
}
