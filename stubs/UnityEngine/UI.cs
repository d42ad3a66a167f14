// Stand-in for UnityEngine.UI: an empty namespace would not reach the scripts' assembly.
namespace UnityEngine.UI;

internal class Graphic
{
}
