// Stand-in for Unity's renderers, sprites, materials, particles and Animator: not Unity. Nothing is drawn;
// they keep their state, and the host lists the sprites in view.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Setting a name that was never exposed still returns true and stores the value, whereas
    /// Unity's AudioMixer.SetFloat returns false for such a name.
    /// </summary>
    public sealed class Material : Object
    {
        public Color color { get; set; } = new Color { a = 1f };
    }

    public class Renderer : Component
    {
        Material _material;

        public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
        /// <summary>
        /// Gives a zero-size box at the position, unlike Unity, whose renderers report the world
        /// bounds of what they draw.
        /// </summary>
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }

        public override Bounds bounds
        {
            get
            {
                var size = sprite == null ? Vector2.zero : sprite.size;
                var s = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(System.Math.Abs(size.x * s.x), System.Math.Abs(size.y * s.y), 0));
            }
        }
    }

    // A blank placeholder picture: a name and a size in world units.
    public sealed class Sprite : Object
    {
        internal readonly Vector2 size;

        public Sprite(string name, float width, float height)
        {
            this.name = name;
            size = new Vector2(width, height);
        }
    }

    public sealed class ParticleSystem : Component
    {
        /// <summary>
        /// Does nothing in this stub, while Unity's Play starts emitting particles.
        /// </summary>
        public void Play() { }
    }

    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, int> _integers = new Dictionary<string, int>();

        public void SetInteger(string name, int value) { _integers[name] = value; }
    }

    public sealed class AudioClip : Object { }

    public sealed class AudioSource : Behaviour
    {
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip clip) { }
    }
}

namespace UnityEngine.Audio
{
    public sealed class AudioMixer : Object
    {
        readonly Dictionary<string, float> _floats = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            _floats[name] = value;
            return true;
        }

        public bool GetFloat(string name, out float value) { return _floats.TryGetValue(name, out value); }
    }
}
