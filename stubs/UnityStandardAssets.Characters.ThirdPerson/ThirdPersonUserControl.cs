// Stand-in for the Standard Assets' third-person controller, so that the game's scripts run here. The
// scripts only turn it on and off.
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    // While enabled it walks its object with W, A, S, D
    public class ThirdPersonUserControl : MonoBehaviour
    {
        [SerializeField] private float speed = 5f;

        private void Update()
        {
            Vector3 move = Vector3.zero;
            move.z += (Input.GetKey(KeyCode.W) ? 1 : 0) - (Input.GetKey(KeyCode.S) ? 1 : 0);
            move.x += (Input.GetKey(KeyCode.D) ? 1 : 0) - (Input.GetKey(KeyCode.A) ? 1 : 0);
            // Sets the position directly, where the Standard Assets controller passes the move on
            // to a ThirdPersonCharacter.
            transform.position += move * (speed * Time.deltaTime);
        }
    }
}
