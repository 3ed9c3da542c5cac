// Stand-in for the Unity engine (UnityEngine.UI): the scripts only name this namespace in a using
// line; no UI type is called.
namespace UnityEngine.UI
{
}
