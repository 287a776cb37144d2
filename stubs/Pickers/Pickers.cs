// Stand-in for the image/video/contact picker plugins (namespaces ImageAndVideoPicker and
// ImageVideoContactPicker). The program only imports the namespaces (FaceDrawManager.cs,
// HomeView.cs) and calls nothing in them, so the classes hold no members.
namespace ImageAndVideoPicker
{
    internal static class AndroidPicker
    {
    }
}

namespace ImageVideoContactPicker
{
    internal static class AndroidPicker
    {
    }
}
