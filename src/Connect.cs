/*
 * Unity component with no fields and an empty constructor.
 */
using UnityEngine;

public class Connect : MonoBehaviour
{
    public Connect ()
    {
    }
}
