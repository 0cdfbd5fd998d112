// Stand-in for the Unity engine (which can't run here): only the members that src/ calls.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Game time advances by a fixed step of 1/60 s a frame.
    /// </summary>
    public static class Time
    {
        public static float deltaTime
        {
            get { return 1f / 60; }
        }

        public static float time
        {
            get { return Host.frame / 60f; }
        }
    }

    /// <summary>
    /// Reads the state that the host sets by name; a name not set reads 0 or false.
    /// </summary>
    public static class Input
    {
        public static float GetAxisRaw(string axisName)
        {
            return Host.input.TryGetValue(axisName, out float value) ? value : 0;
        }

        public static bool GetButton(string buttonName)
        {
            return GetAxisRaw(buttonName) != 0;
        }
    }

    public static class Mathf
    {
        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
    }

    public static class Random
    {
        private static readonly System.Random random = new System.Random();

        /// <summary>
        /// The upper bound is excluded.
        /// </summary>
        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    /// <summary>
    /// There is no renderer: nothing is drawn.
    /// </summary>
    public static class Debug
    {
        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }
    }

    public static class Application
    {
        /// <summary>
        /// Ends the run: the host sees it and stops.
        /// </summary>
        public static void Quit()
        {
            Host.QuitCalled = true;
        }
    }

    public sealed class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public sealed class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    public sealed class SerializeFieldAttribute : Attribute
    {
    }

    public sealed class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    public sealed class RequireComponentAttribute : Attribute
    {
        public RequireComponentAttribute(Type requiredComponent)
        {
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>
        /// At the end of the frame, every object not kept is destroyed and the host builds the
        /// scene of that name.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            Host.pendingScene = sceneName;
        }
    }
}
