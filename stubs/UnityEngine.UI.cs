// Stand-in for Unity's UI: the Text that TimeSwitchDisplay writes.
namespace UnityEngine.UI;

public class Text : MonoBehaviour { public string text; }
