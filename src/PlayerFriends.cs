/*
 * Returns the friendsPositions array itself through GetFriendPosition, not a copy of it.
 */
using UnityEngine;

public class PlayerFriends : MonoBehaviour
{
    public GameObject[] friendsPositions;
    public GameObject[] GetFriendPosition()
    {
        return friendsPositions;
    }
}
