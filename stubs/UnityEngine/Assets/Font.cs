// Stand-in for Unity's Font: a named font asset (no glyphs: text is not drawn).
namespace UnityEngine
{
    public sealed class Font : Object
    {
        public Font()
        {
        }
    }
}
