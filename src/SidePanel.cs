/*
 * A Panel that acts as an Infragistics docking area with a fixed priority level of 200.
 */
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;

namespace NationalInstruments.SignalExpress.UI
{
	class SidePanel : Panel, IDockingArea
	{
		#region IDockingArea Members

		int IDockingArea.PriorityLevel
		{
			get
			{
				return 200;
			}
		}

		#endregion
	}
}
