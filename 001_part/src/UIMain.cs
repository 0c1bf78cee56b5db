/*
 * Declares an empty component, kept out of the component menu by its empty path.
 */
using UnityEngine;

[AddComponentMenu("")]
public class UIMain : MonoBehaviour
{
}
