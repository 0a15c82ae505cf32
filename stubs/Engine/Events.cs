// Stand-in for the Unity engine's UnityEngine.Events namespace, which the game imports but uses no member of.
namespace UnityEngine.Events
{
    public delegate void UnityAction();
}
