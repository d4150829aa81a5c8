// A stand-in for the Unity engine: assets and the built-in components that the scripts use. Nothing
// is drawn and no sound is made.
namespace UnityEngine {
    public class Sprite : Object {
    }

    public class Texture2D : Object {
    }

    public class Renderer : Component {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer {
        public Sprite sprite;
    }

    public class LineRenderer : Renderer {
        readonly Vector3[] positions = new Vector3[2];

        public void SetWidth(float start, float end) {
        }
        public void SetPosition(int index, Vector3 position) {
            positions[index] = position;
        }
        public Vector3 GetPosition(int index) {
            return positions[index];
        }
    }

    public class BoxCollider2D : Behaviour {
    }

    /// <summary>
    /// Keeps only whether it plays: there is no sound device.
    /// </summary>
    public class AudioSource : Behaviour {
        public bool isPlaying { get; private set; }

        public void Play() {
            isPlaying = true;
        }
        public void Pause() {
            isPlaying = false;
        }
    }
}

namespace UnityEngine.UI {
    public class Text : Component {
        public string text;
    }
}
