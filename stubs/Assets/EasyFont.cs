// Stand-in for EasyFont's text mesh: the text and its colours (no rendering).
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
	public string Text { get; set; } = "";
	public Color FontColorTop { get; set; } = Color.white;
	public Color FontColorBottom { get; set; } = Color.white;
	public Color OutlineColor { get; set; } = Color.black;
	public void RefreshMeshEditor() { }
}
