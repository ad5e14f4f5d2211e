using System;
using UnityEngine;

public class PopupController : MonoBehaviour
{
	/// <summary>
	/// Plain view: the popup's text goes to the log.
	/// </summary>
	public void Show(string text, Action onClose)
	{
		Debug.Log("Popup: " + text);
	}
}
