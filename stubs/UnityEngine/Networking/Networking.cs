// Stand-in for Unity's UnityEngine.Networking namespace: the code only imports it (GameManager.cs,
// Mess_Scripts.cs) and calls nothing in it.
namespace UnityEngine.Networking
{
    internal static class NamespaceMarker
    {
    }
}
