// Stand-in for Unity's Sprite: a rectangle of a texture with a pivot, as Sprite.Create makes it.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        private Texture2D _texture;
        private Rect _rect;
        private Vector2 _pivot;
        private float _pixelsPerUnit = 100f;

        internal Sprite()
        {
            _texture = new Texture2D(4, 4);
            _rect = new Rect(0f, 0f, 4f, 4f);
            _pivot = new Vector2(2f, 2f);
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return Create(texture, rect, pivot, 100f, 0, SpriteMeshType.Tight);
        }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit)
        {
            return Create(texture, rect, pivot, pixelsPerUnit, 0, SpriteMeshType.Tight);
        }

        /// <summary>
        /// extrude and meshType are ignored in this stub, while Unity uses them to build the
        /// sprite's mesh outline; the sprite keeps only the texture, rectangle, pivot and
        /// pixelsPerUnit.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit, uint extrude, SpriteMeshType meshType)
        {
            if (texture == null)
            {
                Debug.LogError("Sprite.Create: the texture is null");
                return null;
            }
            if (rect.x < 0 || rect.y < 0 || rect.xMax > texture.width || rect.yMax > texture.height)
            {
                Debug.LogError("Could not create sprite (" + rect.x + ", " + rect.y + ", " + rect.width + ", " + rect.height + ") from a "
                    + texture.width + "x" + texture.height + " texture.");
                return null;
            }
            var sprite = new Sprite();
            sprite._texture = texture;
            sprite._rect = rect;
            // Create takes the pivot relative to the rectangle; the sprite reports it in pixels.
            sprite._pivot = new Vector2(pivot.x * rect.width, pivot.y * rect.height);
            sprite._pixelsPerUnit = pixelsPerUnit;
            return sprite;
        }

        public Texture2D texture
        {
            get { return _texture; }
        }

        public Rect rect
        {
            get { return _rect; }
        }

        public Vector2 pivot
        {
            get { return _pivot; }
        }

        public float pixelsPerUnit
        {
            get { return _pixelsPerUnit; }
        }
    }
}
