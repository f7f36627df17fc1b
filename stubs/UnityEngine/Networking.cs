// Stand-in for the engine's UnityEngine.Networking namespace: the game only names it in a `using`
// line (WWW stands in UnityEngine), so it is compiled into the game's scripts as well.
namespace UnityEngine.Networking
{
}
