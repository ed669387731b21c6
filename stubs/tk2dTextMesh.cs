// Stand-in for 2D Toolkit's text mesh: only the text that the scripts set.
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public string text;
}
