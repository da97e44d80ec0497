// Stand-in for the MotionBlur image effect: a behaviour that can be switched on and off (nothing is drawn).
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
}
