/// <summary>
/// A system clipboard that UniClipboard writes to and reads from.
/// </summary>
interface IBoard
{
	void SetText(string value);
	string GetText();
}
