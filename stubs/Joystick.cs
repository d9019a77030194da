// Stand-in for the touch joystick (CnControls): its input state, fields only.
using UnityEngine;

namespace CnControls
{
    public class SimpleJoystick : MonoBehaviour
    {
        public bool joystickUp;
        public float horizontalJoyStick_Movement, verticalJoyStick_Movement;
    }
}
