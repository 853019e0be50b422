// Stand-in for the FreeCam camera asset (global namespace), so that the game's scripts run here. The
// scripts only turn it on and off.
using UnityEngine;

public class FreeCam : MonoBehaviour
{
}
