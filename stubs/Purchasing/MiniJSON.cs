// Stand-in for Unity IAP's MiniJSON (UnityEngine.Purchasing.MiniJSON). The program only imports the
// namespace (UpdateView.cs) and calls nothing in it, so the class holds no members.
namespace UnityEngine.Purchasing.MiniJSON
{
    internal static class Json
    {
    }
}
