// Stand-in for the Unity engine's WaitForEndOfFrame: a coroutine resumes on the next frame.
namespace UnityEngine
{
    public sealed class WaitForEndOfFrame
    {
    }
}
