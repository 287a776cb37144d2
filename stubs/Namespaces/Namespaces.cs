// Stand-in for the outside libraries whose namespaces the code only imports with `using` and
// whose types it never uses: EnhancedScroller's EnhancedUI, Master Audio (DarkTonic.MasterAudio),
// Fingers (DigitalRubyShared), More Effective Coroutines (MEC), SimpleJSON and RestClient. A namespace exists
// in a referenced assembly only through a type declared in it, so each holds one internal marker.
namespace EnhancedUI
{
    internal static class NamespaceMarker
    {
    }
}

namespace DarkTonic.MasterAudio
{
    internal static class NamespaceMarker
    {
    }
}

namespace DigitalRubyShared
{
    internal static class NamespaceMarker
    {
    }
}

namespace MEC
{
    internal static class NamespaceMarker
    {
    }
}

namespace SimpleJSON
{
    internal static class NamespaceMarker
    {
    }
}

namespace RestClient.Core.Common
{
    internal static class NamespaceMarker
    {
    }
}

namespace RestClient.Core.Utils
{
    internal static class NamespaceMarker
    {
    }
}
