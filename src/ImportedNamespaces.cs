// Namespaces of the program that some files import but whose types are not part of this code.
// Declaring them lets those using directives resolve; no type from them is used.

namespace Zalvevik.Common.Http
{
}

namespace FaceDance.General
{
}

namespace FaceDance.Global
{
}

namespace FaceDance.Lobby
{
}

namespace FaceDance.Visage
{
}

namespace Models.Shop
{
}

namespace FaceDanceSupport.Sequence
{
}

namespace Ixnolin.Extend.System
{
}

namespace Ixnolin.Extend.Unity
{
}

namespace Ixnolin.Extend.Unity.UI
{
}

namespace TelviTor.Ecs
{
}

namespace VelneRen
{
}

namespace VelneRen.IDImage
{
}

namespace FDSDK
{
}
