// Stand-in for the Unity engine: empty namespaces that the game's using lines name.
namespace UnityEngine.UI { }
namespace UnityEngine.Advertisements { }
namespace UnityEngine.Analytics { }
