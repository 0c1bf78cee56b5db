// Stand-in for ProBuilder (ProBuilder2.Common): the game only names the namespace; this is its mesh component.
using UnityEngine;

namespace ProBuilder2.Common
{
	public class pb_Object : MonoBehaviour { }
}
