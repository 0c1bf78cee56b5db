// Stand-in for the Platform Specifics asset's per-platform settings component: only its transform is read.
using UnityEngine;

public class PlatformSpecifics : MonoBehaviour { }
