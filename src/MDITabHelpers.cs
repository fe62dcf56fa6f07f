/*
 * MDITabGroupInfo keeps a tab group's last selected MdiTab in a settable property; MDITabHelpers
 * holds only an empty constructor.
 */
using Infragistics.Win.UltraWinTabbedMdi;

namespace NationalInstruments.SignalExpress.UI
{
	internal class MDITabHelpers
	{
		public MDITabHelpers()
		{
		}
	}

	internal class MDITabGroupInfo
	{
		internal MDITabGroupInfo()
		{
		}

		internal MdiTab LastSelectedTab
		{
			get { return m_LastSelectedTab; }
			set { m_LastSelectedTab = value; }
		}

		private MdiTab m_LastSelectedTab;
	}
}
