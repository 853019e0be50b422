// Stand-in for Unity's post-processing package (UnityEngine.Rendering.PostProcessing): GameManager only
// imports the namespace, which needs one type to exist in a compiled assembly; it holds no members.
namespace UnityEngine.Rendering.PostProcessing
{
    internal static class NamespaceMarker
    {
    }
}
