using System;
using System.Windows.Forms;

namespace ElraTia.Controls
{
	/// <summary>
	/// A list view whose Border style class gives it a single-line border, or none.
	/// </summary>
	public class ListViewEx : ListView
	{
		private ElementStyle m_Border = new ElementStyle();

		public ListViewEx()
		{
			m_Border.StyleChanged += new EventHandler(Border_StyleChanged);
			Border_StyleChanged(m_Border, EventArgs.Empty);
		}

		public ElementStyle Border
		{
			get { return m_Border; }
		}

		private void Border_StyleChanged(object sender, EventArgs e)
		{
			this.BorderStyle = m_Border.HasClassBorder ? BorderStyle.FixedSingle : BorderStyle.None;
		}
	}
}
