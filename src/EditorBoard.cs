/*
 * Implements IBoard by reading and writing Unity's system copy buffer directly.
 */
using UnityEngine;

class EditorBoard : IBoard
{
	public void SetText(string value)
	{
		GUIUtility.systemCopyBuffer = value;
	}

	public string GetText()
	{
		return GUIUtility.systemCopyBuffer;
	}
}
