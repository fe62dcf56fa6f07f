/*
 * Shows a row of buttons along the panel's bottom edge, aligned right and rebuilt from a ToolInfo
 * list by Update, and turns a click into ButtonClicked carrying that item's Command.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using Infragistics.Win.UltraWinDock;

namespace NationalInstruments.SignalExpress.UI
{
	internal class ButtonPanel : Panel, IDockingArea
	{
		public event ItemClickedHandler ButtonClicked;

		private List<Button> m_Buttons = new List<Button>();

		internal ButtonPanel()
		{
		}

		/// <summary>
		/// Disposes the previous buttons before building new ones, so repeated calls don't pile up
		/// controls.
		/// </summary>
		internal void Update(List<ToolInfo> buttons)
		{
			foreach (Button b in m_Buttons)
			{
				this.Controls.Remove(b);
				b.Dispose();
			}

			m_Buttons.Clear();

			Point p = new Point(this.ClientRectangle.Right, this.ClientRectangle.Bottom - 22);

			// Placing buttons from the last item leftward keeps list order left to right; with a
			// right edge of 500 and 75-wide buttons, X is 425, then 340.
			for (int i = buttons.Count - 1; i >= 0; i--)
			{
				ToolInfo info = buttons[i];

				Button b = new Button();
				b.Anchor = AnchorStyles.Right | AnchorStyles.Bottom;
				b.Text = info.Name;

				p.X = p.X - b.Size.Width;

				b.Location = p;

				p.X -= 10;

				this.Controls.Add(b);
				m_Buttons.Add(b);

				b.Tag = info;
				b.Click += new System.EventHandler(b_Click);
			}
		}

		void b_Click(object sender, EventArgs e)
		{
			Button b = (Button)sender;
			ToolInfo info = b.Tag as ToolInfo;

			if (info != null && ButtonClicked != null)
			{
				ButtonClicked(this, new ItemClickedArgs(info.Command));
			}
		}

		#region IDockingArea Members

		int IDockingArea.PriorityLevel
		{
			get { return 1000; }
		}

		#endregion
	}
}
