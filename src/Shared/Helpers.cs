using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace NationalInstruments.SignalExpress.Shared
{
	public static class Helpers
	{
		/// <summary>
		/// Version of a saved layout: major, minor and build, compared in that order.
		/// </summary>
		public class mxwVersion
		{
			internal int m_Major;
			internal int m_Minor;
			internal int m_Build;

			public mxwVersion(int major, int minor, int build)
			{
				m_Major = major;
				m_Minor = minor;
				m_Build = build;
			}

			public bool IsAtLeastVersion(int major, int minor, int build)
			{
				if (m_Major != major)
				{
					return m_Major > major;
				}
				if (m_Minor != minor)
				{
					return m_Minor > minor;
				}
				return m_Build >= build;
			}
		}

		/// <summary>
		/// The version written in front of every layout; mswUIHelpers.Initialize sets it.
		/// </summary>
		internal static mxwVersion s_Version = new mxwVersion(0, 0, 0);

		public static void SendEvent(Delegate d, object sender, EventArgs args)
		{
			if (d != null)
			{
				d.DynamicInvoke(new object[] { sender, args });
			}
		}

		public static void Serialize(Stream stream)
		{
			BinaryWriter writer = new BinaryWriter(stream);
			writer.Write(s_Version.m_Major);
			writer.Write(s_Version.m_Minor);
			writer.Write(s_Version.m_Build);
			writer.Flush();
		}

		public static mxwVersion Deserialize(Stream stream)
		{
			BinaryReader reader = new BinaryReader(stream);
			int major = reader.ReadInt32();
			int minor = reader.ReadInt32();
			int build = reader.ReadInt32();
			return new mxwVersion(major, minor, build);
		}

		/// <summary>
		/// Moves the rectangle into the working area of the screen it is on, shrinking it first
		/// when it is larger than that area.
		/// </summary>
		public static void NIConstrainRectToMonitor(ref Rectangle rect)
		{
			Rectangle area = Screen.GetWorkingArea(rect);
			rect.Width = Math.Min(rect.Width, area.Width);
			rect.Height = Math.Min(rect.Height, area.Height);
			rect.X = Math.Max(area.Left, Math.Min(rect.X, area.Right - rect.Width));
			rect.Y = Math.Max(area.Top, Math.Min(rect.Y, area.Bottom - rect.Height));
		}
	}
}
