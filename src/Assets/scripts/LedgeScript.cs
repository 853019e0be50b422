using UnityEngine;

//A ledge the player can climb (tag "Climable")
public class LedgeScript : MonoBehaviour
{
    public Vector3 offsetDestination; //where a climbing player is put
}
