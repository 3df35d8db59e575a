// Stand-in for the NGUI plug-in, which cannot be had here: the five widgets the scripts use,
// with only the members they call.
using UnityEngine;

public class UILabel : MonoBehaviour { public string text = ""; }
public class UIPanel : MonoBehaviour { }
public class UIButton : MonoBehaviour { }
public class UISlider : MonoBehaviour { public float value; }
public class UIToggle : MonoBehaviour { public bool value; }
