using System;

namespace ElraTia
{
	/// <summary>
	/// Arguments of CheckBoxItemPainter.Paint.
	/// </summary>
	public class CheckBoxItemRenderEventArgs : EventArgs
	{
	}
}
