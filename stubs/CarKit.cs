// Stand-in for the car kit (RCC): the fields that the game sets and reads, nothing that drives.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
}

public class RCC_Settings : MonoBehaviour
{
    public float maxBrakeSoundVolume = 1f;
}

public class RCC_WheelCollider : MonoBehaviour
{
    public WheelCollider wheelCollider;
    public float rpm;
}
