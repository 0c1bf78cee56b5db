// Stand-in for the camera image effects (Unity's MobileBloom, FastBloom, ColorCorrectionCurves; LensDirtiness;
// Amplify Color and Amplify Motion): components that can be switched on and off; nothing is drawn.
using UnityEngine;

public class MobileBloom : MonoBehaviour { }

public class FastBloom : MonoBehaviour { }

public class LensDirtiness : MonoBehaviour { }

public class ColorCorrectionCurves : MonoBehaviour { }

public class AmplifyColorEffect : MonoBehaviour { }

public class AmplifyMotionEffect : MonoBehaviour { }
