/*
 * Holds the description of one tool: caption, tooltip, image index, command number, weight, tool
 * type, state flags and parent name. Assigning Name splits off any text after the first tab and
 * turns it into a Shortcut through ParseShortcut, so "Save", a tab, then "Ctrl+S" yields the name
 * "Save" and a Ctrl+S shortcut. The constructor sets Name first, so this parsing already happens
 * during construction.
 */
using System;
using System.Windows.Forms;
using NationalInstruments.SignalExpress.Shared;

namespace NationalInstruments.SignalExpress.UI
{
	public class ToolInfo
	{
		public ToolInfo(string name, string tipText, bool rightAligned, int imageIndex, int command, int weight,
			ToolType iType, bool enabled, bool check, string parent)
		{
			Name = name;
			TipText = tipText;
			RightAligned = rightAligned;
			ImageIndex = imageIndex;
			Command = command;
			Weight = weight;
			Tool = iType;
			Enabled = enabled;
			Checked = check;
			Parent = parent;
		}

		private string m_Name = "";

		private Shortcut m_Shortcut;

		private string m_TipText = "";

		private bool m_RightAligned;

		private bool m_Selected;

		private bool m_DialogButton;

		private int m_ImageIndex;

		private int m_Command;

		private int m_Weight;

		private ToolType m_ToolType;

		private string m_Parent = "";

		private bool m_Enabled;

		public bool Selected
		{
			get
			{
				return m_Selected;
			}
			set
			{
				m_Selected = value;
			}
		}
		
		private bool m_Checked;

		public Shortcut Shortcut
		{
			get { return m_Shortcut; }
			set { m_Shortcut = value; }
		}

		public bool DialogButton
		{
			get { return m_DialogButton; }
			set { m_DialogButton = value; }
		}

		public string Parent
		{
			get { return m_Parent; }
			set { m_Parent = value; }
		}

		public bool Checked
		{
			get { return m_Checked; }
			set { m_Checked = value; }
		}

		public bool Enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		public string Name
		{
			get { return m_Name; }
			set
			{
				// The limit of two parts means only the first tab splits; any later tabs stay in
				// the shortcut text.
				string[] parts = value.Split(new char[] { '\t' }, 2);
				// dirty hack: shortcuts are displayed after toolname and '\t',
				// we parse shortcuts from the text automatically
				if (parts.Length == 2)
				{
					m_Name = parts[0];
					ParseShortcut(parts[1]);
				}
				else
				{
					m_Name = value;
				}
			}
		}

		void ParseShortcut(string shortcut)
		{
			// Each '+'-separated token adds its Keys value to ret, and Shortcut is rewritten after
			// every token. Modifier and key names are matched in English, French and German
			// spellings.
			string[] parts = shortcut.Split(new char[] { '+' });
			int ret = 0;
			foreach (string s in parts)
			{
				switch (s)	// hack low-level to avoid language dependency
				{
					case "Strg":
					case "Ctrl":
						ret += (int) Keys.Control;
						break;
					case "Maj":
					case "Shift":
						ret += (int) Keys.Shift;
						break;
					case "Alt":
						ret += (int) Keys.Alt;
						break;
					case "Suppr":
					case "Entf":
					case "Del":
						ret += (int) Keys.Delete;
						break;
					case "Ins":
						ret += (int) Keys.Insert;
						break;
					case "F1":
						ret += (int) Keys.F1;
						break;
					case "F2":
						ret += (int) Keys.F2;
						break;
					case "F3":
						ret += (int) Keys.F3;
						break;
					case "F4":
						ret += (int) Keys.F4;
						break;
					case "F5":
						ret += (int) Keys.F5;
						break;
					case "F6":
						ret += (int) Keys.F6;
						break;
					case "F7":
						ret += (int) Keys.F7;
						break;
					case "F8":
						ret += (int) Keys.F8;
						break;
					case "F9":
						ret += (int) Keys.F9;
						break;
					case "F10":
						ret += (int) Keys.F10;
						break;
					case "F11":
						ret += (int) Keys.F11;
						break;
					case "F12":
						ret += (int) Keys.F12;
						break;
					case "Left Arrow":	// EN
					case "Flèche gauche":	// FR
					case "Pfeil nach links":	// GE
						// The horizontal arrows replace everything gathered so far with Alt plus
						// the arrow, instead of adding to it.
						ret = (int) (Keys.Alt|Keys.Left);
						break;
					case "Right Arrow":	// EN
					case "Flèche droite":	// FR
					case "Pfeil nach rechts":	// GE
						ret = (int) (Keys.Alt|Keys.Right);
						break;
					case "Up Arrow":	// EN
						ret += (int) Keys.Up;
						break;
					case "Down Arrow":	// EN
						ret += (int) Keys.Down;
						break;
					default:
						if (s.Length == 1)
						{
							// A single character adds its character code; for upper-case letters
							// and digits this equals the Keys value, so "Ctrl+S" gives Control
							// plus 83, which is Keys.S.
							ret += s.ToCharArray()[0];	// hack trivial shortcuts, may be language dependent?
						}
						else
						{
							// An unknown longer token is reported and parsing stops, so Shortcut
							// keeps the value built from the tokens before it.
							MessageSink.Sink.DebugFail(this, "Could not map shortcut: " + shortcut);
							return;
						}
						break;
				}
				// Casting the summed int works because Shortcut values are Keys combinations; for
				// example, Control plus S is Shortcut.CtrlS.
				Shortcut = (Shortcut) ret;
			}
			return;
		}

		public string TipText
		{
			get { return m_TipText; }
			set { m_TipText = value; }
		}

		public bool RightAligned
		{
			get { return m_RightAligned; }
			set { m_RightAligned = value; }
		}

		public int ImageIndex
		{
			get { return m_ImageIndex; }
			set { m_ImageIndex = value; }
		}

		public int Command
		{
			get { return m_Command; }
			set { m_Command = value; }
		}

		public int Weight
		{
			get { return m_Weight; }
			set { m_Weight = value; }
		}

		public ToolType Tool
		{
			get { return m_ToolType; }
			set { m_ToolType = value; }
		}
	}
}
