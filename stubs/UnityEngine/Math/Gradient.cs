// Stand-in for Unity's UnityEngine.Gradient: a colour gradient asset value; the code only holds it
// and hands it to a particle system's start colour, so it keeps nothing more.
using System;

namespace UnityEngine
{
    [Serializable]
    public class Gradient
    {
    }
}
