// Stand-in for Unity's UnityEngine.Assertions namespace: the code only imports it.
namespace UnityEngine.Assertions
{
    internal static class Assert
    {
    }
}
