using System.Windows.Forms;

namespace ElraTia
{
	/// <summary>
	/// Shortcut keys; each value equals its Keys value.
	/// </summary>
	public enum eShortcut
	{
		None = 0,
		F2 = Keys.F2
	}
}
