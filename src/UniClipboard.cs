/*
 * Static clipboard facade that creates one AndroidBoard on first use and forwards every SetText
 * and GetText call to it.
 */
using UnityEngine;

public class UniClipboard
{
	static IBoard m_board;

	private static IBoard board {
		get {
			if (m_board == null) {
				m_board = new AndroidBoard();
			}
			return m_board;
		}
	}

	public static void SetText(string value) {
		Debug.Log("SetText");
		board.SetText(value);
	}

	public static string GetText() {
		return board.GetText();
	}
}
