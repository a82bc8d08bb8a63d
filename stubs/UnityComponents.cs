// Stand-in for the Unity engine's physics, rendering, animation and audio components: only the
// members the game, the start and the tests call. Nothing is drawn or heard.
namespace UnityEngine
{
    public enum RigidbodyType2D { Dynamic, Kinematic, Static }
    public enum ForceMode2D { Force, Impulse }

    public static class Physics2D
    {
        public static Vector2 gravity = new Vector2(0, -9.81f);
    }

    public class Rigidbody2D : Component
    {
        RigidbodyType2D mBodyType = RigidbodyType2D.Dynamic;
        public Vector2 velocity;
        public float mass = 1;
        public float gravityScale = 1;
        public bool simulated = true;

        public RigidbodyType2D bodyType
        {
            get { return mBodyType; }
            set
            {
                mBodyType = value;
                if (value != RigidbodyType2D.Dynamic) velocity = new Vector2(0, 0);
            }
        }

        public void AddForce(Vector2 force, ForceMode2D mode)
        {
            velocity += force * (mode == ForceMode2D.Impulse ? 1f / mass : Time.deltaTime / mass);
        }
    }

    /// <summary>
    /// One circle shape around the object's position.
    /// </summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public float radius = 0.1f;

        internal bool IsStatic()
        {
            Rigidbody2D body = GetComponent<Rigidbody2D>();
            return body == null || body.bodyType == RigidbodyType2D.Static;
        }
    }

    public struct JointAngleLimits2D
    {
        public float min, max;
    }

    /// <summary>
    /// Joints are not simulated.
    /// </summary>
    public class HingeJoint2D : Behaviour
    {
        public Rigidbody2D connectedBody;
        public Vector2 anchor;
        public bool autoConfigureConnectedAnchor;
        public float breakForce;
        public bool useLimits;
        public JointAngleLimits2D limits;
    }

    public class Sprite : Object
    {
        public Sprite(string name) { this.name = name; }
    }

    public class Renderer : Behaviour
    {
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public bool flipX;
    }

    public class TrailRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        Vector3[] mPositions = new Vector3[0];
        public bool useWorldSpace = true;
        public float startWidth, endWidth;

        public void SetVertexCount(int count) { System.Array.Resize(ref mPositions, count); }
        public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
        public void SetPosition(int index, Vector3 position) { mPositions[index] = position; }
        public Vector3 GetPosition(int index) { return mPositions[index]; }
    }

    /// <summary>
    /// Records the state it was last told to play.
    /// </summary>
    public class Animator : Behaviour
    {
        public string stateName;
        public void Play(string state) { stateName = state; }
    }

    public class AudioClip : Object
    {
        public float length = 1;
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float pitch = 1;
        public bool loop;
        /// <summary>
        /// isPlaying stays true until Stop, because no sound plays here; in Unity it turns false
        /// when a non-looping clip ends.
        /// </summary>
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        /// <summary>
        /// Unlike Unity's PlayOneShot, which leaves the source's clip unchanged, this one replaces
        /// it.
        /// </summary>
        public void PlayOneShot(AudioClip clip) { this.clip = clip; isPlaying = true; }
        public void Stop() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public float duration = 1;
        /// <summary>
        /// Play has an empty body here, so no particles are emitted, unlike Unity.
        /// </summary>
        public void Play() { }
    }
}
