// Stand-in for TextMesh Pro: a plain replacement with only the member the scripts use.
namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Component
    {
        public string text;
    }
}
