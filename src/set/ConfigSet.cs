/*
 * Builds WinForms editing panels for the public properties of a configuration object by
 * reflection, and writes each edit straight back to that object. getNames wraps every property in
 * a CEditControl, and buildcontrol turns one of them into a Panel whose editor is picked from the
 * runtime type of its value. Labels and green tips come from the shared hashtable, so
 * initHashtable should run before panels are built. The static top accumulates the vertical offset
 * across buildcontrol calls, and the change handlers route values through setValue, with text
 * results reported via errmsg.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Windows.Forms;
using System.Drawing;

namespace seltetor.set
{

	public class ConfigSet
	{
        public static ToolStripStatusLabel tssl = null; 
		public static Hashtable hashtable=new Hashtable();
		/// <summary>
		/// Write-only sink for status text; assignments are silently dropped while tssl is null.
		/// </summary>
		public static string errmsg
		{
			set
			{
				if(tssl !=null)
				{
					tssl.Text = value;
				}
			}
		}
		//属性集
		public static void  initHashtable(string[] s)
		{

			// Entries before index 3 are ignored; each later "key=rest" line stores only the text
			// between the first and second '=', so "a=b=c" stores "b". A repeated key makes
			// Hashtable.Add throw after Clear has already run, leaving the table partly filled.
			lock (hashtable)
			{
				hashtable.Clear();
				for(int i = 0;i < s.Length;i++)
				{
					if(i>=3)//第4位起做对照
					{
						string[] ss = s[i].Split("=".ToCharArray());
						if(ss.Length>1)
						{
							hashtable.Add(ss[0],ss[1]);
						}
					}
				}
			}

		}

		/// <summary>
		/// A stored value is split on the backtick: "Port`Listening port" gives "Port" for index 0
		/// and "Listening port" otherwise. Without a backtick, index 0 returns the whole value and
		/// any other index returns "". An unknown key returns the key itself for every index.
		/// </summary>
		public static string getHashtable(string key,int index)
		{
			string s = (string)hashtable[key];
			if(s !=null)
			{
				string[] ss = s.Split('`');
				if(ss.Length>1)
				{
					if(index==0)
					{
						return ss[0];
					}
					else
					{
						return ss[1];
					}
				}
				else
				{
					if(index==0)
					{
						return s;
					}
					else
					{
						return "";
					}
				}
			}
			return key;
		}

		public static CEditControl[] getNames(object o)
		{
			// Produces one CEditControl per public property, holding the owner and the value read
			// at this moment.
			PropertyInfo[] f = o.GetType().GetProperties();
			CEditControl[] cedc = new CEditControl[f.Length];
			for(int i=0;i<f.Length;i++)
			{
				cedc[i] =new CEditControl();
				cedc[i].value = f[i].GetValue(o,null);
				cedc[i].o = o;
				cedc[i].name = f[i].Name;
			}
			return cedc;
		}

		public static CEditControl[] getEnumFields(object o)
		{
			// Skips the first entry GetFields returns and keeps only the names of the rest, which
			// become the enum's choices.
			FieldInfo[] f = o.GetType().GetFields();
			CEditControl[] cedc = new CEditControl[f.Length-1];
			for(int i=0;i<f.Length-1;i++)
			{
				cedc[i] =new CEditControl();
				cedc[i].name = f[i+1].Name;
			}
			return cedc;
		}

		public static void setValue(CEditControl cde)
		{
			// Assigns to the first public property whose name matches exactly; if none matches,
			// nothing happens.
			PropertyInfo[] f = cde.o.GetType().GetProperties();
			for(int i=0;i<f.Length;i++)
			{
				if(f[i].Name.Equals(cde.name))
				{
					f[i].SetValue(cde.o,cde.value,null);
					break;
				}
			}

		}
		
		public static object getValue(CEditControl cde)
		{
			// Returns null when no public property has the name.
			PropertyInfo[] f = cde.o.GetType().GetProperties();
			for(int i=0;i<f.Length;i++)
			{
				if(f[i].Name.Equals(cde.name))
				{
					return f[i].GetValue(cde.o,null);
				}
			}
			return null;
		}

        public static bool isReadonly(CEditControl cde)
        {
            // This is a substring test, so any name contained in the list, such as "Ch" or an
            // empty name, also counts as read-only.
            return "PciSerialNo,HdIndex,ChIndex,Chtype,Cct,ThIndex,CfgType".IndexOf(cde.name) >= 0;
        }
		public static int top=10;
		/// <summary>
		/// cde.value must be non-null, since its runtime type chooses the editor. Each call
		/// advances top by 42; an ArrayList adds another 92, so top moves 134 for a list panel.
		/// </summary>
		public static object buildcontrol(CEditControl cde)
		{
			String type = cde.value.GetType().Name;
			String bType = cde.value.GetType().BaseType.Name;
			Panel p = new Panel();
			p.Top=top;
			p.Width = 500;
			p.Height = 40;
			Label label = new Label();
			label.TextAlign = ContentAlignment.MiddleRight;
            label.Left = 10;
            label.Top = 2;
            label.Width = 110;
            label.Text = getHashtable(cde.name, 0);
			p.Controls.Add(label);
			// Vertical position of the tip label; stays 24 for single-row editors and becomes 116
			// for lists.
			int lstop=24;//lst的top，动态变化。
			if(type.EndsWith("String"))
			{
				if(cde.name.Equals("Flowname"))
				{
					// Unlike the general string box, this one has no Leave handler and no
					// read-only check.
					TextBox tb = new TextBox();
					tb.Tag = cde;
					tb.Top = 2;
					tb.Left = 120;
					tb.Width = 220;
					tb.Text = cde.value.ToString();
					tb.TextChanged+=new EventHandler(tbTextChanged);
					p.Controls.Add(tb);
					p.Controls.Add(createbutton(80,1,340,"流程编辑",cde));
				}
				else
				{
                    TextBox tb = new TextBox();
                    tb.Tag = cde;
                    tb.Top = 2;
                    tb.Left = 120;
                    tb.Width = 300;
                    tb.Text = cde.value.ToString();
                    tb.TextChanged += new EventHandler(tbTextChanged);
                    tb.Leave += new EventHandler(tb_TextLeave);
                    tb.ReadOnly = isReadonly(cde);
                    p.Controls.Add(tb);
				}
			}
			else if(type.StartsWith("Boolean"))
			{
				ComboBox cb = new ComboBox();
				cb.Top = 2;
				cb.Left = 120;
				cb.Width = 100;
				cb.Items.Add("True");
				cb.Items.Add("False");
				cb.Tag = cde;
				cb.DropDownStyle = ComboBoxStyle.DropDownList;
				cb.Text = cde.value.ToString();
                cb.Enabled = !isReadonly(cde);
                cb.SelectedIndexChanged+=new EventHandler(cBooleanChanged);
				p.Controls.Add(cb);	
			}
			else if(type.StartsWith("Int"))
			{
				TextBox tb = new TextBox();
				tb.Tag = cde;
				tb.Top = 2;
				tb.Left = 120;
				tb.Width = 100;
				tb.Text = cde.value.ToString();
                tb.ReadOnly = isReadonly(cde);
				tb.TextChanged+=new EventHandler(tbIntChanged);
				p.Controls.Add(tb);
			}
			else if(bType.Equals("Enum"))
			{
				CEditControl[] cb1 = getEnumFields(cde.value);
				ComboBox cb = new ComboBox();
				cb.Top = 2;
				cb.Left = 120;
				cb.Width = 100;
				for(int i = 0;i < cb1.Length;i++)
				{
					cb.Items.Add(cb1[i].name);
				}
				cb.Tag = cde;
				cb.DropDownStyle = ComboBoxStyle.DropDownList;
				// Setting Text on a DropDownList combo selects the matching item, so the current
				// value shows without firing through Items.
				cb.Text = cde.value.ToString();
                cb.Enabled = !isReadonly(cde);
				cb.SelectedIndexChanged+=new EventHandler(cEnumChanged);
				p.Controls.Add(cb);				
			}

			else if(type.Equals("DateTime"))
			{
				DateTimePicker dtp = new DateTimePicker();
				dtp.Value = (DateTime)cde.value;
				dtp.Top = 2;
				dtp.Format = DateTimePickerFormat.Time;
				dtp.Left = 120;
				dtp.Width = 160;
				dtp.Tag = cde;
				dtp.TextChanged+=new EventHandler(dtp_DatetimeChanged);
				p.Controls.Add(dtp);
			}
			else if(type.Equals("ArrayList"))
			{
				buildcontrolForArray(ref lstop,ref top,p,cde);
			}
			/*以下是描述控件*/
			Label tips = new Label();
			tips.Left = 120;
			tips.Top = lstop;
			tips.AutoSize = true;
			tips.Text = getHashtable(cde.name,1);
			tips.ForeColor = Color.Green;
			p.Controls.Add(tips);
			top=top+42;
			return p;
		}
		/*处理数组*/
		private static void buildcontrolForArray(ref int lstop,ref int top,Panel p,CEditControl cde)
		{
			// The list box is 116 high and the panel becomes 128, which leaves room for the tip
			// placed at 116.
			int height=86;//listbox的长度
			ListBox lb1 = new ListBox();
			lb1.SelectionMode=SelectionMode.MultiExtended;
			lb1.Top = 2;
			lb1.Left = 120;
			lb1.Width = 300;
			lb1.Height = height+30;
			ArrayList arrlist = (ArrayList)cde.value;
			if(cde.name.Equals("UserGroupList") || cde.name.Equals("OutRouteList") || cde.name.Equals("InRouteList")
				|| cde.name.Equals("TruncGroupList") || cde.name.Equals("IvrList"))
			{
				// These lists get one list box with three buttons tagged with it; names not
				// matched by any branch get the bare list box only.
				buildcontrolForArrayP1(cde,lb1,arrlist);
				p.Controls.Add(createbutton(80,1,420,"添加",lb1));
				p.Controls.Add(createbutton(80,(1+22),420,"删除",lb1));
				p.Controls.Add(createbutton(80,(1+22+33),420,"设置",lb1));

			}
			else if(cde.name.Equals("UserChList"))
			{
				lb1.Width = 120;
				ListBox lb2 = new ListBox();
				lb2.SelectionMode=SelectionMode.MultiExtended;
				lb2.Top = 2;
				lb2.Left = 300;
				lb2.Height = height+30;
				lb2.Width = 120;
				p.Controls.Add(lb2);
				// The right box shows the edited list and the left box the matching list of
				// Program.config; the arrow buttons carry both boxes and the edited item together.
				buildcontrolForArrayP1(cde,lb2,arrlist);
				buildcontrolForArrayP1(cde,lb1,Program.config.user.UserChList);
				CEditListControl celc = new CEditListControl(cde,lb1,lb2);
				p.Controls.Add(createbutton(40,6,250,"<<",celc));
				p.Controls.Add(createbutton(40,(6+24),250,">>",celc));
			}

			else if(cde.name.Equals("TruncChList"))
			{
				lb1.Width = 120;
				ListBox lb2 = new ListBox();
				lb2.SelectionMode=SelectionMode.MultiExtended;
				lb2.Top = 2;
				lb2.Left = 300;
				lb2.Height = height+30;
				lb2.Width = 120;
				p.Controls.Add(lb2);
				buildcontrolForArrayP1(cde,lb2,arrlist);
				buildcontrolForArrayP1(cde,lb1,Program.config.trunc.TruncChList);
				CEditListControl celc = new CEditListControl(cde,lb1,lb2);
				p.Controls.Add(createbutton(40,6,250,"<<",celc));
				p.Controls.Add(createbutton(40,(6+24),250,">>",celc));
			}
			lstop = height+30;
			lb1.Tag = cde;
			lb1.Text = cde.value.ToString();
			p.Controls.Add(lb1);
			top=top+(height+6);
			p.Height=height+42;
		}
        private static void buildcontrolForArrayP1(CEditControl cde,ListBox lb,ArrayList arrlist)
        {
            for(int j=0;j<arrlist.Count;j++)
            {
                lb.Items.Add(arrlist[j].ToString());
            }
            // Selects the last entry; for an empty list this sets -1, meaning no selection.
            lb.SelectedIndex=lb.Items.Count-1;
            lb.Tag=cde;
        }

		private static Button createbutton(int w,int t,int l,String text,object lb)
		{
			Button bt1= new Button();
			bt1.Width = w;
			bt1.Left = l;
			bt1.Top = t;
			bt1.Text=text;
			// The Tag decides what the click handler receives: a ListBox, a CEditControl or a
			// CEditListControl.
			bt1.Tag=lb;
			bt1.Click+=new System.EventHandler(buttonClick);
			return bt1;
		}
		private static void buttonClick(Object sender, System.EventArgs e)
		{
            // The button itself is passed on, so the receiver reads the target from its Tag.
            Config.listBoxFunClick(sender);
		}
		private static void dtp_DatetimeChanged(Object sender, System.EventArgs e)
		{
			CEditControl cde = (CEditControl)(((DateTimePicker)sender).Tag);
			// Parses the picker's displayed text back into a DateTime before storing it.
			cde.value = DateTime.Parse(((DateTimePicker)sender).Text);
			setValue(cde);
		}
		private static void cBooleanChanged(Object sender, System.EventArgs e)
		{
			CEditControl cde = (CEditControl)(((ComboBox)sender).Tag);
			cde.value = Boolean.Parse(((ComboBox)sender).Text);
			setValue(cde);
		}
		private static void cEnumChanged(Object sender, System.EventArgs e)
		{
			CEditControl cde = (CEditControl)(((ComboBox)sender).Tag);
			cde.value = Enum.Parse(cde.value.GetType(),((ComboBox)sender).Text);
			setValue(cde);
		}

		private static void cIvrChanged(Object sender, System.EventArgs e)
		{
			CEditControl cde = (CEditControl)(((ComboBox)sender).Tag);
			cde.value = ConfigIvrFile.getivr(((ComboBox)sender).Text);
			setValue(cde);
		}

		private static void tbTextChanged(Object sender, System.EventArgs e)
		{
			CEditControl cde = (CEditControl)(((TextBox)sender).Tag);
			cde.value = ((TextBox)sender).Text;
			setValue(cde);
			// Reads the property back after assigning it; if the setter stored something
			// different, the stored value is shown as the status message, otherwise the status is
			// cleared.
			string newv = (string)getValue(cde);
			if(!newv.Equals(cde.value))
			{
				errmsg=newv;
			}
			else
			{
				errmsg="";
			}
		}
		private static void tb_TextLeave(Object sender, System.EventArgs e)
		{
			CEditControl cde = (CEditControl)(((TextBox)sender).Tag);
			((TextBox)sender).Text = (string)getValue(cde);
		}
		private static void tbIntChanged(Object sender, System.EventArgs e)
		{
			CEditControl cde = (CEditControl)(((TextBox)sender).Tag);
			try
			{
				cde.value = Int32.Parse(((TextBox)sender).Text);
			}
			catch
			{
				// Any text that does not parse as Int32, including an empty box, stores 0.
				cde.value = 0;
			}
			setValue(cde);
		}

	}

	/// <summary>
	/// Pairs a target object and property name with the value to read or write through setValue and
	/// getValue.
	/// </summary>
	public class CEditControl
	{
		public object o;
		public string name="";
		public object value="";
		public TreeNode tn;
		public CEditControl()
		{
		}
	}
	/// <summary>
	/// Groups the edited item with the two list boxes that the arrow buttons move entries between.
	/// </summary>
	public class CEditListControl
	{
		public CEditControl cec;
		public ListBox lb1;
		public ListBox lb2;
		public CEditListControl(CEditControl cec,ListBox lb1,ListBox lb2)
		{
			this.cec = cec;
			this.lb1 = lb1;
			this.lb2 = lb2;
		}
	}
}
