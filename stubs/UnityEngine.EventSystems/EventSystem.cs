// Stand-in for Unity's event system (UnityEngine.EventSystems), so that the game's scripts run here: it
// keeps the selected object.

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected)
        {
            currentSelectedGameObject = selected;
        }
    }
}
