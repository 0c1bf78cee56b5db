/*
 * Unity component that stores a single public integer index, initially -1.
 */
using UnityEngine;

[AddComponentMenu("UI Scripts/Message Manager")]
public class MessageIndex : MonoBehaviour {
    public int index = -1;
}
