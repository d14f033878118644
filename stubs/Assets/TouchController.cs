// Stand-in for Control Freak's on-screen joystick: the scripts only switch it on and off.
using UnityEngine;

public class TouchController : MonoBehaviour { }
