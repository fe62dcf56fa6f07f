using System;
using System.Collections.Generic;
using System.Drawing;
using mxTypes = NationalInstruments.SignalExpress.SEWrapper.mxTypes;
using mxConstants = NationalInstruments.SignalExpress.SEWrapper.mxConstants;

namespace NationalInstruments.SignalExpress.UI
{
	/// <summary>
	/// Describes one view, its placement flags and its nested sub-views. Only the id and name are
	/// written when serialized.
	/// </summary>
	[Serializable]
	public class ViewInfo : System.Runtime.Serialization.ISerializable
	{
		public event EventHandler HWndChanged;

		public event EventHandler NameChanged;

		public event EventHandler ImageChanged;

		public event EventHandler DisplayedChanged;

		public event EventHandler ViewStateChanged;

		public event EventHandler CanCloseChanged;

		public event EventHandler CanFloatChanged;

		public event EventHandler CanPinChanged;

		/// <summary>
		/// These flags can be combined. PaneHelpers.GetDockLocation picks a dock side from DocPane,
		/// LeftPane, RightPane, Top and Bottom, in that order.
		/// </summary>
		[Flags]
		public enum mxViewType : int
		{
			mxViewEmptyMask = 0,			//!< used in place of a view pointer when a pane is empty
			mxViewLeftPane = (1 << 0),		//!< wants to live in a left pane
			mxViewDocPane = (1 << 1),		//!< wants to live in a doc pane
			mxViewRightPane = (1 << 2),		//!< wants to live in a right pane
			mxViewNoHeader = (1 << 3),		//!< should not add the standard identifying header
			mxViewNewLeftColumn = (1 << 4),	//!< put this left view in a new column
			mxViewHideableLeftColumn = (1 << 5),	//!< this left view can hide itself mulitple left columns can exist, can then be closed
			mxViewAutoFixedWidthColumn = (1 << 6),	//!< this left view needs an automatic fixed width column
			mxViewUserFixedWidthColumn = (1 << 7),	//!< this left view needs a user-specified fixed width column
			mxViewIsVersion2 = (1 << 8),	//!< this left view is a Version 2 style with toolbar
			mxViewDefaultFloating = (1 << 9),	//!< put the view in a floating pane by default
			mxViewSignalOnClose = (1 << 10),	//!< hide view on close, but leave in list of views for later restoration, clean up on exit
			mxViewNoFloatingTab = (1 << 11),	//!< don't put a Washington-style tab along the bottom of a floating pane
			mxViewFirstActivate = (1 << 12),	//!< treat this as the topmost view in the pane even if another view was specified for activation
			mxViewPlainLeftColumn = (1 << 13),	//!< use a plain left column instead of the standard column
			mxViewEmbedded = (1 << 14),			//!< embedded inside another application
			mxViewTop = (1 << 15),				//!< wants to live in top pane
			mxViewBottom = (1 << 16),			//!< wants to live in bottom pane
			mxViewUnpinned = (1 << 17),			//!< wants to live unpinned	( always floating )
			mxViewHidden = (1 << 18),			//!< wants to live as hidden ( always unpinned floating )
		};



		public enum State
		{
			Unknown,
			Closed,
			Docked,
			Floating,
			Removed,
		}

		/// <summary>
		/// The Can* properties, ViewState, Displayed, HWnd, Name and ImageIndex raise their events
		/// only when the value actually changes. The other properties raise none.
		/// </summary>
		private bool m_CanClose = true;

		public bool CanClose
		{
			get { return m_CanClose; }
			set
			{
				if (m_CanClose != value)
				{
					m_CanClose = value;
					if (CanCloseChanged != null)
					{
						CanCloseChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		private bool m_CanFloat = true;

		public bool CanFloat
		{
			get { return m_CanFloat; }
			set
			{
				if (m_CanFloat != value)
				{
					m_CanFloat = value;
					if (CanFloatChanged != null)
					{
						CanFloatChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		private bool m_CanPin = true;

		public bool CanPin
		{
			get { return m_CanPin; }
			set
			{
				if (m_CanPin != value)
				{
					m_CanPin = value;
					if (CanPinChanged != null)
					{
						CanPinChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		private bool m_ShowCaption = true;

		public bool ShowCaption
		{
			get { return m_ShowCaption; }
			set { m_ShowCaption = value; }
		}
		
		private List<ViewInfo> m_SubViews = new List<ViewInfo>();

		private mxTypes.mxViewID m_ViewID;

		private long m_Unknown;

		private int m_ImageIndex;

		private string m_Name;

		private int m_hWnd;

		private ViewInfo.mxViewType m_ViewType;

		private bool m_Active;

		private mswViewWrapper m_WrappingView;

		private bool m_Displayed;

		private static ViewInfo s_EmptyView;

		private State m_ViewState;

		private mxTypes.mxViewID m_ReplaceViewID = new mxTypes.mxViewID();

		private string m_Description;

		private bool m_UserSetViewOptions;

		private ViewInfo m_ParentView;

		private System.Drawing.Rectangle m_InitialFloatingRect = System.Drawing.Rectangle.Empty;

		public ViewInfo()
		{
		}

		public ViewInfo(mxTypes.mxViewID viewID, long unkn, string name, int imageIndex, mxViewType viewType)
		{
			this.ViewID = viewID;
			this.Unknown = unkn;
			this.Name = name;
			this.ImageIndex = imageIndex;
			this.ViewType = viewType;
		}

		#region ISerializable Members

		/// <summary>
		/// Only ViewID is restored here. Field initializers still run, so SubViews is an empty list
		/// and CanClose, CanFloat, CanPin and ShowCaption are true, while Name stays null.
		/// </summary>
		protected ViewInfo(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			this.m_ViewID = new mxTypes.mxViewID();
			this.m_ViewID.viewID = new Guid(info.GetString("guid"));
			this.m_ViewID.index = info.GetUInt32("index");
		}
		
		#endregion

		public Rectangle InitialFloatingRect
		{
			get { return m_InitialFloatingRect; }
			set { m_InitialFloatingRect = value; }
		}
		
		public bool IsContainer
		{
			get
			{
				return SubViews.Count > 0;
			}
		}

		public string Description
		{
			get { return m_Description; }
			set { m_Description = value; }
		}

		public bool UserSetViewOptions
		{
			get { return m_UserSetViewOptions; }
			set { m_UserSetViewOptions = value; }
		}

		public State ViewState
		{
			get { return m_ViewState; }
			set
			{
				if (m_ViewState != value)
				{
					m_ViewState = value;
					if (ViewStateChanged != null)
					{
						ViewStateChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		/// <summary>
		/// This is one shared placeholder with a default id, image index -1 and an empty type mask.
		/// It is created on first use, so changes to it are seen by every caller.
		/// </summary>
		public static ViewInfo EmptyView
		{
			get
			{
				if (s_EmptyView == null)
				{
					s_EmptyView = new ViewInfo(new mxTypes.mxViewID(), 0, "Empty", -1, mxViewType.mxViewEmptyMask);
				}
				return s_EmptyView;
			}
		}

		public bool Displayed
		{
			get { return m_Displayed; }
			set
			{
				if (m_Displayed != value)
				{
					m_Displayed = value;
					if (DisplayedChanged != null)
					{
						DisplayedChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		public mswViewWrapper WrappingView
		{
			get { return m_WrappingView; }
			set { m_WrappingView = value; }
		}

		public bool Active
		{
			get { return m_Active; }
			set { m_Active = value; }
		}

		public int HWnd
		{
			get { return m_hWnd; }
			set
			{
				if (m_hWnd != value)
				{
					m_hWnd = value;
					if (HWndChanged != null)
					{
						HWndChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		public string Name
		{
			get { return m_Name; }
			set
			{
				if (m_Name != value)
				{
					m_Name = value;
					if (NameChanged != null)
					{
						NameChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		public int ImageIndex
		{
			get { return m_ImageIndex; }
			set
			{
				if (m_ImageIndex != value)
				{
					m_ImageIndex = value;
					if (ImageChanged != null)
					{
						ImageChanged(this, EventArgs.Empty);
					}
				}
			}
		}

		public long Unknown
		{
			get { return m_Unknown; }
			set { m_Unknown = value; }
		}

		public mxTypes.mxViewID ViewID
		{
			get { return m_ViewID; }
			set { m_ViewID = value; }
		}

		public ViewInfo.mxViewType ViewType
		{
			get { return m_ViewType; }
			set { m_ViewType = value; }
		}

		public List<ViewInfo> SubViews
		{
			get { return m_SubViews; }
			// The value must not be null. The list is taken as given, and each item is appended to
			// the wrapping view, if there is one. ParentView is not set on the items here.
			set
			{
				m_SubViews = value;
				foreach(ViewInfo v in m_SubViews)
				{
					if (WrappingView != null)
					{
						WrappingView.AddSubView(v, null, PaneHelpers.wPanePosition.Last, -1, false, false);
					}
				}
			}
		}

		public mxTypes.mxViewID ReplaceViewID
		{
			get { return m_ReplaceViewID; }
			set { m_ReplaceViewID = value; }
		}

		internal ViewInfo ParentView
		{
			get { return m_ParentView;}
			set { m_ParentView = value; }
		}
		
		/// <summary>
		/// The search covers the whole subtree by ViewID. If a match exists anywhere below, that
		/// existing instance is returned and the argument is neither added nor reparented, so
		/// callers must use the return value.
		/// </summary>
		public ViewInfo AddSubView(ViewInfo view)
		{
			ViewInfo r = null;
			if (!FindView(m_SubViews, view.ViewID, out r))
			{
				m_SubViews.Add(view);
				view.ParentView = this;
				r = view;
			}
			return r;
		}

		public void RemoveSubView(ViewInfo view)
		{
			ViewInfo v;
			// Views are matched by ViewID, so a different instance with the same id is the one
			// removed.
			if (FindView(m_SubViews, view.ViewID, out v))
			{
				m_SubViews.Remove(v);
				v.ParentView = null;
			}
		}

		public bool ContainsSubView(ViewInfo view)
		{
			ViewInfo otherView;
			return FindView(m_SubViews, view.ViewID, out otherView);
		}

		/// <summary>
		/// All views at one level are checked before any sub-views are searched. The first match
		/// wins. An empty list gives false with match null.
		/// </summary>
		public static bool FindView(List<ViewInfo> views, mxTypes.mxViewID id, out ViewInfo match)
		{
			match = views.Find(delegate(ViewInfo other) { return (other.ViewID == id); });
			if (match == null)
			{
				foreach (ViewInfo i in views)
				{
					if (FindView(i.SubViews, id, out match))
					{
						break;
					}
				}
			}
			return match != null;
		}

		/// <summary>
		/// Only the given level is searched here, with no descent into sub-views.
		/// </summary>
		public static bool FindSimilarView(List<ViewInfo> views, mxTypes.mxViewID id, out ViewInfo match)
		{
			match = views.Find(delegate(ViewInfo other) { return (other.ViewID.IsSimilar(id)); });
			return match != null;
		}

		/// <summary>
		/// The list is built in pre-order, each view followed by all of its descendants.
		/// </summary>
		public static List<ViewInfo> FlattenViewList(List<ViewInfo> views)
		{
			List<ViewInfo> r = new List<ViewInfo>();
			foreach(ViewInfo v in views)
			{
				r.Add(v);
				r.AddRange(ViewInfo.FlattenViewList(v.SubViews));
			}
			return r;
		}

		public string GetUniqueName()
		{
			// Views with equal ViewIDs get the same name.
			return ViewID.ToString();
		}

		/// <summary>
		/// Updates the initializable properties of a view and merges its subviews.
		/// The updated properties are Name, ImageIndext, Unknown, ViewType but not the ViewID
		/// </summary>
		public void UpdateView(ViewInfo other)
		{
			// Updating a view from itself would only re-add its own sub-views, so this returns at
			// once.
			if (this == other)
			{
				return;
			}
			// These fields change only when other has an equal ViewID. The Can* flags and floating
			// rectangle below are copied either way.
			this.UpdateView(other.ViewID, other.Unknown, other.Name, other.ImageIndex, other.ViewType);
			this.CanClose = other.CanClose;
			this.CanFloat = other.CanFloat;
			this.CanPin = other.CanPin;
			this.InitialFloatingRect = other.InitialFloatingRect;
			// An HWnd of 0 in other keeps the current handle.
			if (other.HWnd != 0)
			{
				this.HWnd = other.HWnd;
			}

			foreach (ViewInfo subview in other.SubViews)
			{
				// For a known sub-view, the existing child is merged recursively. For a new one,
				// myChild is subview itself and the merge returns at once.
				ViewInfo myChild = this.AddSubView(subview);
				myChild.UpdateView(subview);
				if (WrappingView != null)
				{
					// The wrapping view is told about every merged sub-view, existing ones
					// included.
					WrappingView.AddSubView(myChild, null, PaneHelpers.wPanePosition.Last, -1, false, false);
				}
			}
		}
		
		public void UpdateView(mxTypes.mxViewID viewID, long unkn, string name, int imageIndex, mxViewType viewType)
		{
			if (this.ViewID == viewID)
			{
				this.Name = name;
				this.Unknown = unkn;
				this.ImageIndex = imageIndex;
				this.ViewType = viewType;
			}
		}

		public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
		{
			// Name is written but not read back by the deserializing constructor.
			info.AddValue("guid", this.ViewID.viewID.ToString());
			info.AddValue("index", this.ViewID.index);
			info.AddValue("name", this.Name);
		}
	}
}
