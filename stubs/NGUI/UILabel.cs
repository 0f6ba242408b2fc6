// Stand-in for NGUI's UILabel (a text widget): it keeps the text the game and UILocalize give it.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}
