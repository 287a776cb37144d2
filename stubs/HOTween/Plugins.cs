// Stand-in for HOTween (Holoville): the code only imports the namespace Holoville.HOTween.Plugins
// and uses none of its types. The C# compiler accepts a using directive for a namespace that holds
// only an internal type of a referenced assembly, so this marker is all the namespace needs.
namespace Holoville.HOTween.Plugins
{
    // The namespace the code imports; nothing in it is called.
    internal static class PluginsNamespace
    {
    }
}
