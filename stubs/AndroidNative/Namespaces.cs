// Stand-in for Stan's Assets Android Native: SA.Common.Models and SA.Android.App are only imported
// by the program (ManagerItemSong.cs, VerticleScrollManager.cs), which calls nothing in them, so
// these classes hold no members.
namespace SA.Common.Models
{
    internal static class Result
    {
    }
}

namespace SA.Android.App
{
    internal static class AN_Activity
    {
    }
}
