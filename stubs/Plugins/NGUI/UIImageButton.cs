// Stand-in for NGUI's UIImageButton: a button swapping sprites by state; clicks go through
// UIEventListener.
using UnityEngine;

public class UIImageButton : MonoBehaviour
{
}
