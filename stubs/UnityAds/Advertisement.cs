// Stand-in for Unity Ads (UnityEngine.Advertisements). The program only imports the namespace
// (UnityAdsHandler.cs) and calls nothing in it, so the class holds no members.
namespace UnityEngine.Advertisements
{
    internal static class Advertisement
    {
    }
}
