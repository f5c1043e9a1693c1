// Stand-in for the Unity engine, not Unity's code: nothing is drawn; renderers, canvases and texts only
// hold what the game shows, and a clip only sends its end event.
namespace UnityEngine
{
    public class SpriteRenderer : Behaviour
    {
        // The placeholder sprite is one unit square, scaled by its object.
        public Bounds bounds
        {
            get { return new Bounds(transform.position, transform.localScale); }
        }
    }

    public class Canvas : Behaviour
    {
    }

    // A clip of the given length whose end event calls functionName on its object once.
    public class Animation : MonoBehaviour
    {
        public float length;
        public string functionName = "Finish";
        float time;
        bool ended;

        void Update()
        {
            time += Time.deltaTime;
            if (!ended && time >= length)
            {
                ended = true;
                SendMessage(functionName);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Image : Component
    {
        public Color color;
    }
}
