// Stand-in for the Infragistics Windows Forms controls (not to be had here): the shared
// Infragistics.Win types, the status bar, the tooltip manager and the context menu classes,
// written on plain Windows Forms from what the program calls. Looks (styles, colours) only hold
// their value.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Shared
{
	/// <summary>
	/// Base of the stand-in's sub-objects (settings, appearances).
	/// </summary>
	public abstract class SubObjectBase
	{
	}

	/// <summary>
	/// Base of the stand-in's collections: items read by index, and enumerated over a copy so
	/// that the list may change while it is walked.
	/// </summary>
	public abstract class ItemsCollection<T> : IEnumerable<T>
	{
		internal List<T> m_Items;

		protected ItemsCollection()
			: this(new List<T>())
		{
		}

		internal ItemsCollection(List<T> items)
		{
			m_Items = items;
		}

		public int Count
		{
			get { return m_Items.Count; }
		}

		public T this[int index]
		{
			get { return m_Items[index]; }
		}

		public int IndexOf(T item)
		{
			return m_Items.IndexOf(item);
		}

		public bool Contains(T item)
		{
			return item != null && m_Items.Contains(item);
		}

		public IEnumerator<T> GetEnumerator()
		{
			return new List<T>(m_Items).GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}

namespace Infragistics.Win
{
	public enum DefaultableBoolean
	{
		Default,
		True,
		False,
	}

	public enum GradientStyle
	{
		Default,
		None,
		Vertical,
		Horizontal,
		VerticalBump,
	}

	public enum UIElementBorderStyle
	{
		Default,
		None,
		Solid,
	}

	public enum ToolTipImage
	{
		Default,
		None,
		Info,
		Warning,
		Error,
		Custom,
	}

	public enum TextPlacement
	{
		Left,
		Top,
	}

	public class Appearance : Infragistics.Shared.SubObjectBase
	{
		/// <summary>
		/// An Image, or an index into the image list of whoever shows it.
		/// </summary>
		public object Image;
		public Color BackColor;
		public Color BackColor2;
		public GradientStyle BackGradientStyle;

		/// <summary>
		/// The picture that Image stands for, looked up in the list when it is an index.
		/// </summary>
		internal static System.Drawing.Image Resolve(object image, ImageList list)
		{
			if (image is System.Drawing.Image)
			{
				return (System.Drawing.Image)image;
			}
			if (image is int && list != null && (int)image >= 0 && (int)image < list.Images.Count)
			{
				return list.Images[(int)image];
			}
			return null;
		}
	}

	public class PropertyChangedEventArgs : EventArgs
	{
	}

	public delegate void PropertyChangedEventHandler(object sender, PropertyChangedEventArgs e);

	/// <summary>
	/// Resolves a setting that may be left at Default against the next level's setting.
	/// </summary>
	internal static class Defaultable
	{
		internal static bool Resolve(bool fallback, params DefaultableBoolean[] values)
		{
			foreach (DefaultableBoolean value in values)
			{
				if (value != DefaultableBoolean.Default)
				{
					return value == DefaultableBoolean.True;
				}
			}
			return fallback;
		}
	}
}

namespace Infragistics.Win.UltraWinTabs
{
	public enum TabStyle
	{
		Default,
		VisualStudio2005,
	}

	public enum DefaultableTabScrollButtons
	{
		Default,
		None,
		Both,
	}

	[Flags]
	public enum ScrollButtonTypes
	{
		None = 0,
		PriorItem = 1,
		NextItem = 2,
	}
}

namespace Infragistics.Win.IGControls
{
	/// <summary>
	/// A context menu that shows its items in a drop-down strip without holding up the caller;
	/// choosing an item clicks it.
	/// </summary>
	public class IGContextMenu : ContextMenu
	{
		private ContextMenuStrip m_Strip;

		public IGContextMenu(MenuItem[] items)
			: base(items)
		{
		}

		public new void Show(Control control, Point position)
		{
			if (m_Strip != null)
			{
				m_Strip.Dispose();
			}
			m_Strip = new ContextMenuStrip();
			foreach (MenuItem item in MenuItems)
			{
				if (item.Text == "-")
				{
					m_Strip.Items.Add(new ToolStripSeparator());
					continue;
				}
				MenuItem clicked = item;
				ToolStripMenuItem stripItem = new ToolStripMenuItem(item.Text);
				stripItem.Enabled = item.Enabled;
				stripItem.Checked = item.Checked;
				stripItem.Click += delegate { clicked.PerformClick(); };
				m_Strip.Items.Add(stripItem);
			}
			m_Strip.Show(control, position);
		}
	}

	public class IGMenuItem : MenuItem
	{
		public IGMenuItem(string text)
			: base(text)
		{
		}

		public IGMenuItem(string text, EventHandler onClick)
			: base(text, onClick)
		{
		}
	}
}

namespace Infragistics.Win.UltraWinStatusBar
{
	public enum ViewStyle
	{
		Standard,
		VisualStudio2005,
	}

	public enum PanelSizingMode
	{
		Adjustable,
		Spring,
	}

	public enum PanelStyle
	{
		Text,
	}

	public class UltraStatusPanel
	{
		internal ToolStripStatusLabel m_Label = new ToolStripStatusLabel();
		private PanelSizingMode m_SizingMode;

		public UltraStatusPanel()
		{
			m_Label.TextAlign = ContentAlignment.MiddleLeft;
			m_Label.BorderSides = ToolStripStatusLabelBorderSides.Right;
		}

		public string Text
		{
			get { return m_Label.Text; }
			set { m_Label.Text = value; }
		}

		public PanelSizingMode SizingMode
		{
			get { return m_SizingMode; }
			set
			{
				m_SizingMode = value;
				m_Label.Spring = value == PanelSizingMode.Spring;
			}
		}

		public PanelStyle Style;
	}

	public class StatusPanelsCollection : Infragistics.Shared.ItemsCollection<UltraStatusPanel>
	{
		private UltraStatusBar m_Owner;

		internal StatusPanelsCollection(UltraStatusBar owner)
		{
			m_Owner = owner;
		}

		public int Add(UltraStatusPanel panel)
		{
			m_Items.Add(panel);
			m_Owner.Items.Add(panel.m_Label);
			return m_Items.Count - 1;
		}

		public void AddRange(UltraStatusPanel[] panels)
		{
			foreach (UltraStatusPanel panel in panels)
			{
				Add(panel);
			}
		}
	}

	/// <summary>
	/// A status strip at the bottom of its form that shows one label a panel.
	/// </summary>
	public class UltraStatusBar : StatusStrip
	{
		private StatusPanelsCollection m_Panels;

		public UltraStatusBar()
		{
			m_Panels = new StatusPanelsCollection(this);
			SizingGrip = false;
			AutoSize = false;
		}

		public StatusPanelsCollection Panels
		{
			get { return m_Panels; }
		}

		public ViewStyle ViewStyle;
		public Infragistics.Win.Appearance Appearance;
		public Infragistics.Win.UIElementBorderStyle BorderStylePanel;
		public bool WrapText;
	}
}

namespace Infragistics.Win.UltraWinToolTip
{
	public class UltraToolTipInfo
	{
		public Infragistics.Win.ToolTipImage ToolTipImage;
		public Infragistics.Win.Appearance Appearance = new Infragistics.Win.Appearance();
		public string ToolTipText = "";
		public string ToolTipTitle = "";
	}

	/// <summary>
	/// Holds a tooltip a control and shows it on request in a small borderless window. Enabled
	/// governs only tips that would pop up on their own when hovering; ShowToolTip always shows.
	/// </summary>
	public class UltraToolTipManager : Component
	{
		private Dictionary<Control, UltraToolTipInfo> m_Infos = new Dictionary<Control, UltraToolTipInfo>();
		private Form m_Window;

		public bool Enabled = true;
		public int AutoPopDelay;

		public UltraToolTipInfo GetUltraToolTip(Control control)
		{
			UltraToolTipInfo info;
			if (!m_Infos.TryGetValue(control, out info))
			{
				info = new UltraToolTipInfo();
				m_Infos[control] = info;
			}
			return info;
		}

		/// <summary>
		/// The window currently showing a tip, or null.
		/// </summary>
		internal Form Window
		{
			get { return m_Window; }
		}

		/// <summary>
		/// Shows the control's tip with its top-left corner at the screen point.
		/// </summary>
		public void ShowToolTip(Control control, Point location)
		{
			HideToolTip();
			UltraToolTipInfo info = GetUltraToolTip(control);
			Form window = new Form();
			window.FormBorderStyle = FormBorderStyle.None;
			window.ShowInTaskbar = false;
			window.StartPosition = FormStartPosition.Manual;
			window.BackColor = SystemColors.Info;
			window.AutoSize = true;
			window.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			window.Padding = new Padding(4);
			FlowLayoutPanel panel = new FlowLayoutPanel();
			panel.FlowDirection = FlowDirection.TopDown;
			panel.AutoSize = true;
			Image image = info.ToolTipImage == Infragistics.Win.ToolTipImage.Custom ? info.Appearance.Image as Image : null;
			Label title = new Label();
			title.AutoSize = true;
			title.Font = new Font(window.Font, FontStyle.Bold);
			title.Text = info.ToolTipTitle;
			if (image != null)
			{
				title.Image = image;
				title.ImageAlign = ContentAlignment.MiddleLeft;
				title.Padding = new Padding(image.Width + 2, 0, 0, 0);
			}
			Label text = new Label();
			text.AutoSize = true;
			text.Text = info.ToolTipText;
			panel.Controls.Add(title);
			panel.Controls.Add(text);
			window.Controls.Add(panel);
			window.Location = location;
			Form owner = control.FindForm();
			if (owner != null && owner != window)
			{
				window.Owner = owner;
			}
			m_Window = window;
			window.Show();
			window.Location = location;
		}

		public void HideToolTip()
		{
			if (m_Window != null)
			{
				m_Window.Close();
				m_Window.Dispose();
				m_Window = null;
			}
		}
	}
}
