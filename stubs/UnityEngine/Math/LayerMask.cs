// Stand-in for Unity's UnityEngine LayerMask: the lookup from layer names to numbers. The table holds Unity's built-in layers plus the project's user layer that its
// code names (LayerConfig.FACECORE), as the project's tag-and-layer settings would.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct LayerMask
    {
        private static readonly string[] LayerNames = BuildLayerNames();

        // -1 when no layer has that name, as in Unity.
        public static int NameToLayer(string layerName)
        {
            if (string.IsNullOrEmpty(layerName))
            {
                return -1;
            }
            for (int i = 0; i < LayerNames.Length; i++)
            {
                if (LayerNames[i] == layerName)
                {
                    return i;
                }
            }
            return -1;
        }

        private static string[] BuildLayerNames()
        {
            string[] names = new string[32];
            names[0] = "Default";
            names[1] = "TransparentFX";
            names[2] = "Ignore Raycast";
            names[4] = "Water";
            names[5] = "UI";
            names[8] = "FaceMesh4Anim";
            return names;
        }
    }
}
