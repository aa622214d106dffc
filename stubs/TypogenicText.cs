// Stand-in for the Typogenic text renderer (TypogenicText): holds its text; nothing is drawn.
using UnityEngine;

public class TypogenicText : MonoBehaviour {
	[SerializeField] string text = "";
	public string Text { get { return text; } set { text = value; } }
}
