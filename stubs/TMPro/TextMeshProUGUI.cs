// Stand-in for TextMesh Pro (TMPro), so that the game's scripts run here.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
        public string text { get; set; } = "";
        public int maxVisibleCharacters { get; set; } = 99999;

        // What is shown: only the first maxVisibleCharacters characters
        public string visibleText
        {
            get { return text.Length > maxVisibleCharacters ? text.Substring(0, maxVisibleCharacters) : text; }
        }
    }
}
