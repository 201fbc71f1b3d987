// Stand-in for the Unity engine's renderers and assets: Renderer, MeshRenderer, SpriteRenderer,
// TextMesh, Sprite, Texture2D, AudioClip and AudioSource. Nothing is drawn or played; each holds
// what is set on it.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private string _SortingLayerName = "Default";
        private int _SortingOrder;

        public string sortingLayerName
        {
            get { return _SortingLayerName; }
            set { _SortingLayerName = value; }
        }

        public int sortingOrder
        {
            get { return _SortingOrder; }
            set { _SortingOrder = value; }
        }
    }

    public sealed class MeshRenderer : Renderer
    {
    }

    public sealed class SpriteRenderer : Renderer
    {
        private Sprite _Sprite;
        private bool _FlipX;

        public Sprite sprite
        {
            get { return _Sprite; }
            set { _Sprite = value; }
        }

        public bool flipX
        {
            get { return _FlipX; }
            set { _FlipX = value; }
        }
    }

    /// <summary>
    /// Added together with a MeshRenderer on the same object.
    /// </summary>
    public sealed class TextMesh : Component
    {
        private string _Text = string.Empty;
        private Color _Color = new Color(1f, 1f, 1f, 1f);

        public string text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        public Color color
        {
            get { return _Color; }
            set { _Color = value; }
        }
    }

    public sealed class Texture2D : Object
    {
        private readonly int _Width;
        private readonly int _Height;

        /// <summary>
        /// Only the size is kept here, whereas Unity's constructor also allocates pixel data that
        /// can be read and written.
        /// </summary>
        public Texture2D(int width, int height)
        {
            _Width = width;
            _Height = height;
        }

        public int width { get { return _Width; } }
        public int height { get { return _Height; } }
    }

    public sealed class Sprite : Object
    {
        private readonly Texture2D _Texture;
        private readonly Rect _Rect;
        private readonly Vector2 _Pivot;

        internal Sprite(string name, Texture2D texture, Rect rect, Vector2 pivot)
        {
            _Name = name;
            _Texture = texture;
            _Rect = rect;
            _Pivot = pivot;
        }

        internal Texture2D texture { get { return _Texture; } }
        internal Rect rect { get { return _Rect; } }
        internal Vector2 pivot { get { return _Pivot; } }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite(texture != null ? texture.name : string.Empty, texture, rect, pivot);
        }
    }

    public sealed class AudioClip : Object
    {
        private readonly int _LengthSamples;
        private readonly int _Frequency;

        internal AudioClip(string name, int lengthSamples, int channels, int frequency)
        {
            _Name = name;
            _LengthSamples = lengthSamples;
            _Frequency = frequency;
        }

        /// <summary>
        /// Seconds.
        /// </summary>
        public float length { get { return _Frequency > 0 ? (float)_LengthSamples / _Frequency : 0f; } }

        /// <summary>
        /// The channels and stream arguments are dropped, so unlike Unity the clip keeps no channel
        /// count or streaming mode; only the name, sample count and frequency survive for length.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip(name, lengthSamples, channels, frequency);
        }
    }

    /// <summary>
    /// There is no sound device: PlayOneShot records the clips it was given, oldest first.
    /// </summary>
    public sealed class AudioSource : Behaviour
    {
        private readonly List<AudioClip> _PlayedClips = new List<AudioClip>();

        public List<AudioClip> PlayedClips { get { return _PlayedClips; } }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null)
            {
                _PlayedClips.Add(clip);
            }
        }
    }
}
