using System;
using System.Drawing;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Shared
{
	public static class mswUIHelpers
	{
		/// <summary>
		/// Sets the program's major version, which is the version written in front of layouts.
		/// </summary>
		public static void Initialize(int majorVersion)
		{
			Helpers.s_Version = new Helpers.mxwVersion(majorVersion, 0, 0);
		}

		public static Infragistics.Win.DefaultableBoolean DefaultableBoolean(bool value)
		{
			return value ? Infragistics.Win.DefaultableBoolean.True : Infragistics.Win.DefaultableBoolean.False;
		}
	}

	public static class SharedImageList
	{
		private static ImageList s_GlobalImageList;

		/// <summary>
		/// The one image list of the program, made on first use.
		/// </summary>
		public static ImageList GlobalImageList
		{
			get
			{
				if (s_GlobalImageList == null)
				{
					s_GlobalImageList = new ImageList();
					s_GlobalImageList.ColorDepth = ColorDepth.Depth32Bit;
					s_GlobalImageList.ImageSize = new Size(16, 16);
				}
				return s_GlobalImageList;
			}
		}
	}

	public static class OSVersionInfo
	{
		public static readonly Version Vista = new Version(6, 0);
	}

	/// <summary>
	/// The version of the running operating system, comparable with the OSVersionInfo values.
	/// </summary>
	public class OperatingSystemVersion
	{
		private Version m_Version = Environment.OSVersion.Version;

		public static bool operator >=(OperatingSystemVersion os, Version version)
		{
			return os.m_Version >= version;
		}

		public static bool operator <=(OperatingSystemVersion os, Version version)
		{
			return os.m_Version <= version;
		}
	}
}
