// Stand-in for Unity's UI components: each holds only the value the scripts set.
namespace UnityEngine.UI;

public class Text : Component { public string text; }
public class Slider : Component { public float value; }
public class Image : Component { public Color color; }
