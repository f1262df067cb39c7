// Plain stand-in for the Unity engine: time, input, camera, physics contacts, audio and UI as the game's scripts
// use them. Written from what the scripts call; not Unity's code.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime;
    }

    public static class Input
    {
        public static Vector3 mousePosition;
        // What the host pressed ("mouse 0", "mouse 1", a key's name); a press lasts one frame.
        public static HashSet<string> down = new HashSet<string>();
        public static bool GetMouseButtonDown(int button) => down.Contains("mouse " + button);
        public static bool GetKeyDown(string name) => down.Contains(name);
    }

    // Orthographic: a fixed screen of width × height pixels centred on the camera, pixelsPerUnit to a world unit.
    public class Camera : Component
    {
        public const float width = 800, height = 600, pixelsPerUnit = 60;
        public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

        public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(
            transform.position.x + (p.x - width / 2) / pixelsPerUnit,
            transform.position.y + (p.y - height / 2) / pixelsPerUnit,
            transform.position.z + p.z);
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class CircleCollider2D : Component
    {
        public float radius = 0.5f;
    }

    public class AudioSource : Component
    {
        public float volume = 1;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
    }

    public class Slider : Component
    {
        public float value;
    }

    public class InputField : Component
    {
        public string text = "";
    }

    public class Button : Component
    {
    }
}

// The namespace that monster_gogogo.cs names; nothing in it is called.
namespace UnityEngine.SocialPlatforms
{
    internal class Placeholder
    {
    }
}
