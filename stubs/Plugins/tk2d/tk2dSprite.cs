// Stand-in for 2D Toolkit's tk2dSprite and tk2dSpriteCollectionData: a sprite from a sprite
// collection. Nothing is drawn.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
}

public class tk2dSpriteCollectionData : MonoBehaviour
{
}
