// Stand-in for the Unity namespaces that the project imports and doesn't use.
namespace UnityEngine.UI
{
}

namespace UnityEngine.Purchasing
{
}
