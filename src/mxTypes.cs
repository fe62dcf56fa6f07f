using System;

namespace NationalInstruments.SignalExpress.SEWrapper
{
	public static class mxTypes
	{
		/// <summary>
		/// Identifies a view: the GUID of its kind and the index of this one among them.
		/// </summary>
		[Serializable]
		public struct mxViewID
		{
			public Guid viewID;
			public uint index;

			public static bool operator ==(mxViewID a, mxViewID b)
			{
				return a.viewID == b.viewID && a.index == b.index;
			}

			public static bool operator !=(mxViewID a, mxViewID b)
			{
				return !(a == b);
			}

			public override bool Equals(object obj)
			{
				return obj is mxViewID && this == (mxViewID)obj;
			}

			public override int GetHashCode()
			{
				return viewID.GetHashCode() ^ (int)index;
			}

			/// <summary>
			/// The unique text of this id, used as the key of its pane.
			/// </summary>
			public override string ToString()
			{
				return viewID.ToString("B") + ":" + index.ToString();
			}

			public bool IsEmpty()
			{
				return this == new mxViewID();
			}

			/// <summary>
			/// Views of the same kind (the same GUID) are similar, whatever their index.
			/// </summary>
			public bool IsSimilar(mxViewID other)
			{
				return viewID == other.viewID;
			}
		}
	}

	public static class mxConstants
	{
	}
}
