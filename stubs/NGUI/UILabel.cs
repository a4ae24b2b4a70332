// Stand-in for NGUI's text label: a script that holds its text.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text = "";
}
