// Stand-in for the Unity engine, which is not rebuilt here: only the base class that the agent
// blueprints derive from, so that they compile and run outside the engine.
namespace UnityEngine
{
	public class MonoBehaviour
	{
	}
}
