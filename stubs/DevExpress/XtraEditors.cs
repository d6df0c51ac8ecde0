// Stand-in for the UI library's editors: each derives from the nearest WinForms control; the Properties
// objects hold what is set and pass on what the control shows.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	public enum ImageLocation { Default, TopLeft, TopCenter, TopRight, MiddleLeft, MiddleCenter, MiddleRight, BottomLeft, BottomCenter, BottomRight }

	public enum NavigatorButtonsTextLocation { None, Center, End, Begin }

	public enum SplitFixedPanel { None, Panel1, Panel2 }

	public enum LabelAutoSizeMode { Default, None, Horizontal, Vertical }

	public class XtraForm : Form
	{
	}

	public class SimpleButton : Button
	{
		public ToolTipController ToolTipController { get; set; }
	}

	public class LabelControl : Label
	{
		/// <summary>
		/// Appearance and AutoSizeMode are only held: the label's font, colours and size don't
		/// follow them here, whereas a DevExpress LabelControl draws and sizes itself by them.
		/// </summary>
		public AppearanceObject Appearance { get; } = new AppearanceObject();

		public LabelAutoSizeMode AutoSizeMode { get; set; }

		BorderStyles borderStyle;

		/// <summary>No border for NoBorder and Default, else a single line.</summary>
		public new BorderStyles BorderStyle
		{
			get { return borderStyle; }
			set { borderStyle = value; base.BorderStyle = value == BorderStyles.NoBorder || value == BorderStyles.Default ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
		}
	}

	public class ProgressBarControl : ProgressBar
	{
		public int Position { get { return Value; } set { Value = Math.Max(Minimum, Math.Min(Maximum, value)); } }

		public ProgressBarControl() { Properties = new RepositoryItemProgressBar(this); }

		public RepositoryItemProgressBar Properties { get; private set; }
	}

	public class CheckEdit : CheckBox
	{
		public CheckEdit() { Properties = new RepositoryItemCheckEdit(this); }

		public RepositoryItemCheckEdit Properties { get; private set; }

		public object StyleController { get; set; }
		public bool AutoSizeInLayoutControl { get; set; }

		/// <summary>A check edit of a radio group (RadioGroupIndex 0 and up) stays checked when clicked.</summary>
		protected override void OnClick(EventArgs e)
		{
			if (Properties.RadioGroupIndex >= 0 && Checked) return;
			base.OnClick(e);
		}

		/// <summary>Checking one of a radio group unchecks the others of its group beside it.</summary>
		protected override void OnCheckedChanged(EventArgs e)
		{
			if (Checked && Properties.RadioGroupIndex >= 0 && Parent != null)
				foreach (CheckEdit other in Parent.Controls.OfType<CheckEdit>())
					if (other != this && other.Properties.RadioGroupIndex == Properties.RadioGroupIndex) other.Checked = false;
			base.OnCheckedChanged(e);
		}
	}

	public class ButtonEdit : TextBox
	{
		/// <summary>
		/// Properties.Buttons and TextEditStyle are only kept: no editor button is drawn and
		/// ButtonClick is never raised here, unlike a DevExpress ButtonEdit.
		/// </summary>
		public ButtonEdit() { Properties = new RepositoryItemButtonEdit(); }

		public RepositoryItemButtonEdit Properties { get; private set; }

		public object EditValue { get { return Text; } set { Text = value == null ? "" : value.ToString(); } }
	}

	public class SpinEdit : NumericUpDown
	{
		public SpinEdit() { Properties = new RepositoryItemSpinEdit(this); }

		public RepositoryItemSpinEdit Properties { get; private set; }

		/// <summary>
		/// Convert.ToDecimal turns null into 0 here, so a null EditValue shows 0, and throws
		/// ArgumentOutOfRangeException when 0 lies outside Minimum..Maximum, whereas a DevExpress
		/// SpinEdit keeps null and shows an empty box.
		/// </summary>
		public object EditValue { get { return Value; } set { Value = Convert.ToDecimal(value); } }

		readonly System.Windows.Forms.ToolTip toolTip = new System.Windows.Forms.ToolTip();

		public string ToolTip { get { return toolTip.GetToolTip(this); } set { toolTip.SetToolTip(this, value); } }

		public event EventHandler EditValueChanged;

		/// <summary>Lets a handler replace the text shown for the value.</summary>
		public event CustomDisplayTextEventHandler CustomDisplayText;

		protected override void OnValueChanged(EventArgs e)
		{
			base.OnValueChanged(e);
			if (EditValueChanged != null) EditValueChanged(this, e);
		}

		protected override void UpdateEditText()
		{
			base.UpdateEditText();
			if (CustomDisplayText == null) return;
			CustomDisplayTextEventArgs e = new CustomDisplayTextEventArgs(Value, Text);
			CustomDisplayText(this, e);
			ChangingText = true;
			Text = e.DisplayText;
		}

		/// <summary>Raised before a spin button changes the value; a handler that sets Handled has spun it itself.</summary>
		public event SpinEventHandler Spin;

		public override void UpButton()
		{
			if (!OnSpin(true)) base.UpButton();
		}

		public override void DownButton()
		{
			if (!OnSpin(false)) base.DownButton();
		}

		bool OnSpin(bool up)
		{
			SpinEventArgs e = new SpinEventArgs(up);
			if (Spin != null) Spin(this, e);
			return e.Handled;
		}
	}

	/// <summary>A combo box whose Properties.Items are its items; an EditValue set before its item is there is selected when the item comes.</summary>
	public class ComboBoxEdit : ComboBox
	{
		public readonly RepositoryItemComboBox Properties = new RepositoryItemComboBox();
		object editValue;

		public ComboBoxEdit()
		{
			Properties.Items.Mirror = Items;
			Properties.Items.Inserted = delegate { if (SelectedIndex < 0 && editValue != null) SelectedItem = editValue; };
		}

		public object EditValue { get { return SelectedIndex < 0 ? editValue : SelectedItem; } set { editValue = value; SelectedItem = value; } }

		/// <summary>With the text editor disabled only the items can be chosen.</summary>
		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			if (Properties.TextEditStyle == TextEditStyles.DisableTextEditor) DropDownStyle = ComboBoxStyle.DropDownList;
		}

		public object StyleController { get; set; }
	}

	public class TextEdit : TextBox
	{
		/// <summary>
		/// Properties.Mask and NullValuePrompt are only held: the text is neither masked nor
		/// prompted here, unlike a DevExpress TextEdit.
		/// </summary>
		public readonly RepositoryItemTextEdit Properties = new RepositoryItemTextEdit();

		public event EventHandler EditValueChanged;

		/// <summary>
		/// EditValueChangedFiringMode is ignored: every text change raises EditValueChanged at
		/// once, where DevExpress in Buffered mode raises it after a delay.
		/// </summary>
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (EditValueChanged != null) EditValueChanged(this, e);
		}

		public object EditValue { get { return Text; } set { Text = value == null ? "" : value.ToString(); } }

		protected override void OnHandleCreated(EventArgs e)
		{
			base.OnHandleCreated(e);
			// MaxLength is taken once, when the handle is made, and only when above zero; a later
			// change to Properties.MaxLength has no effect here, unlike DevExpress.
			if (Properties.MaxLength > 0) MaxLength = Properties.MaxLength;
		}
	}

	/// <summary>A date picker that keeps the whole time set to it and asks EditValueChanging before it takes a new one.</summary>
	public class DateEdit : DateTimePicker
	{
		public readonly RepositoryItemDateEdit Properties = new RepositoryItemDateEdit();
		/// <summary>
		/// The time starts as the moment of construction, where a DevExpress DateEdit starts empty.
		/// A date picked by the user changes only the picker's Value, so DateTime and EditValue
		/// keep the last time set through DateTime. Properties.MinValue and MaxValue are not
		/// applied.
		/// </summary>
		DateTime value = DateTime.Now;

		public event ChangingEventHandler EditValueChanging;

		public DateTime DateTime
		{
			get { return value; }
			set
			{
				ChangingEventArgs e = new ChangingEventArgs(this.value, value);
				if (EditValueChanging != null) EditValueChanging(this, e);
				if (e.Cancel || !(e.NewValue is DateTime)) return;
				this.value = (DateTime)e.NewValue;
				Value = this.value;
			}
		}

		/// <summary>null clears nothing here: the picker always shows a time.</summary>
		public object EditValue { get { return value; } set { if (value is DateTime) DateTime = (DateTime)value; } }

		public string ToolTip { get; set; }

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			if (Properties.DisplayFormat.FormatString == null) return;
			Format = DateTimePickerFormat.Custom;
			string f = Properties.DisplayFormat.FormatString;
			// A standard format ("F") as the culture's pattern, which the picker takes.
			CustomFormat = f.Length == 1 ? System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetAllDateTimePatterns(f[0])[0] : f;
		}
	}

	/// <summary>Radio buttons made from the items; EditValue is the selected item's value.</summary>
	public class RadioGroup : GroupBox
	{
		readonly List<RadioButton> buttons = new List<RadioButton>();

		public RadioGroup() { Properties = new RepositoryItemRadioGroup(this); }

		public RepositoryItemRadioGroup Properties { get; private set; }

		public event EventHandler EditValueChanged;

		public event EventHandler SelectedIndexChanged;

		public int SelectedIndex
		{
			get { return buttons.FindIndex(b => b.Checked); }
			set { for (int i = 0; i < buttons.Count; i++) buttons[i].Checked = i == value; }
		}

		public object EditValue
		{
			get { int i = SelectedIndex; return i < 0 ? null : Properties.Items[i].Value; }
			set { SelectedIndex = Properties.Items.FindIndex(item => Equals(item.Value, value)); }
		}

		internal void Rebuild()
		{
			foreach (RadioButton b in buttons) Controls.Remove(b);
			buttons.Clear();
			int columns = Math.Max(1, Properties.Columns);
			for (int i = 0; i < Properties.Items.Count; i++) {
				RadioButton b = new RadioButton { Text = Properties.Items[i].Description, AutoSize = true, Left = 6 + i % columns * 110, Top = 16 + i / columns * 22 };
				b.CheckedChanged += delegate { if (b.Checked && EditValueChanged != null) EditValueChanged(this, EventArgs.Empty); };
				b.CheckedChanged += delegate { if (b.Checked && SelectedIndexChanged != null) SelectedIndexChanged(this, EventArgs.Empty); };
				buttons.Add(b);
				Controls.Add(b);
			}
		}
	}

	/// <summary>
	/// The WinForms checked list box with the library's items: an item's CheckState and the box's check
	/// marks follow each other, and ItemCheck tells the index and the new state of an item that changed.
	/// </summary>
	public partial class CheckedListBoxControl : CheckedListBox, ISupportInitialize
	{
		public CheckedListBoxControl() { Items = new CheckedListBoxItemCollection(this); }

		public new CheckedListBoxItemCollection Items { get; private set; }

		public new event DevExpress.XtraEditors.Controls.ItemCheckEventHandler ItemCheck;

		internal void ItemInserted(int index, CheckedListBoxItem item)
		{
			base.Items.Insert(index, item);
			base.SetItemCheckState(index, item.state);
		}

		internal void ItemRemoved(int index) { base.Items.RemoveAt(index); }

		internal void ItemStateSet(CheckedListBoxItem item)
		{
			int i = Items.IndexOf(item);
			if (i >= 0 && GetItemCheckState(i) != item.state) SetItemCheckState(i, item.state);
		}

		protected override void OnItemCheck(System.Windows.Forms.ItemCheckEventArgs ice)
		{
			base.OnItemCheck(ice);
			if (ice.Index < 0 || ice.Index >= Items.Count) return;
			Items[ice.Index].state = ice.NewValue;
			if (ItemCheck != null) ItemCheck(this, new DevExpress.XtraEditors.Controls.ItemCheckEventArgs(ice.Index, ice.NewValue));
		}

		/// <summary>The items checked, by their own states (already the new one while ItemCheck runs).</summary>
		public int CheckedItemsCount { get { return Items.Count(i => i.state == CheckState.Checked); } }

		public int ItemCount { get { return Items.Count; } }

		public void UnCheckAll()
		{
			foreach (CheckedListBoxItem item in Items) item.CheckState = CheckState.Unchecked;
		}

		public void BeginInit() { }

		public void EndInit() { }
	}

	public class SplitContainerControl : SplitContainer, ISupportInitialize
	{
		public SplitFixedPanel FixedPanel
		{
			get { return base.FixedPanel == System.Windows.Forms.FixedPanel.Panel1 ? SplitFixedPanel.Panel1 : base.FixedPanel == System.Windows.Forms.FixedPanel.Panel2 ? SplitFixedPanel.Panel2 : SplitFixedPanel.None; }
			set { base.FixedPanel = value == SplitFixedPanel.Panel1 ? System.Windows.Forms.FixedPanel.Panel1 : value == SplitFixedPanel.Panel2 ? System.Windows.Forms.FixedPanel.Panel2 : System.Windows.Forms.FixedPanel.None; }
		}

		public bool Horizontal
		{
			get { return Orientation == Orientation.Vertical; }
			set { Orientation = value ? Orientation.Vertical : Orientation.Horizontal; }
		}

		/// <summary>The size of the fixed panel.</summary>
		public int SplitterPosition { get; set; }

		void ISupportInitialize.BeginInit() { }

		void ISupportInitialize.EndInit() { }

		protected override void OnLayout(LayoutEventArgs e)
		{
			base.OnLayout(e);
			int size = Orientation == Orientation.Horizontal ? Height : Width;
			int distance = FixedPanel == SplitFixedPanel.Panel2 ? size - SplitterPosition - SplitterWidth : SplitterPosition;
			if (SplitterPosition > 0 && distance > Panel1MinSize && distance < size - Panel2MinSize && distance != SplitterDistance) SplitterDistance = distance;
		}
	}

	/// <summary>A panel whose border is one of the library's border styles.</summary>
	public class PanelControl : Panel, ISupportInitialize
	{
		BorderStyles borderStyle;

		public PanelControl() { BorderStyle = BorderStyles.Default; }

		public new BorderStyles BorderStyle
		{
			get { return borderStyle; }
			set
			{
				borderStyle = value;
				base.BorderStyle = value == BorderStyles.NoBorder ? System.Windows.Forms.BorderStyle.None : value == BorderStyles.Style3D ? System.Windows.Forms.BorderStyle.Fixed3D : System.Windows.Forms.BorderStyle.FixedSingle;
			}
		}

		void ISupportInitialize.BeginInit() { }

		void ISupportInitialize.EndInit() { }
	}

	/// <summary>A group box with its caption.</summary>
	public class GroupControl : GroupBox, ISupportInitialize
	{
		public void BeginInit() { }

		public void EndInit() { }
	}

	public class XtraUserControl : UserControl
	{
	}

	/// <summary>A button edit that shows the colour it holds: its name on the colour itself; its button chooses one in the colour dialog.</summary>
	public class ColorEdit : ButtonEdit
	{
		Color color;

		public ColorEdit()
		{
			ReadOnly = true;
			Button button = new Button { Text = "...", Dock = DockStyle.Right, Width = 22, BackColor = SystemColors.Control, ForeColor = SystemColors.ControlText, Font = new Font(Font.FontFamily, 6f) };
			button.Click += delegate {
				using (ColorDialog dialog = new ColorDialog { Color = Color })
					if (dialog.ShowDialog(this) == DialogResult.OK) Color = dialog.Color;
			};
			Controls.Add(button);
		}

		public Color Color
		{
			get { return color; }
			set
			{
				color = value;
				BackColor = value;
				ForeColor = value.GetBrightness() < 0.5f ? Color.White : Color.Black;
				Text = value.IsNamedColor ? value.Name : new ColorConverter().ConvertToInvariantString(value);
			}
		}
	}
}

namespace DevExpress.XtraEditors.Controls
{
	public enum ButtonPredefines { Glyph, Close, Right, Left, Up, Down, Ellipsis, Plus, Minus, Delete, OK, Undo, Redo, Search, Clear, Combo, SpinUp, SpinDown }

	public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

	public enum BorderStyles { Default, NoBorder, Simple, Flat, HotFlat, UltraFlat, Style3D, Office2003 }

	public enum EditValueChangedFiringMode { Default, Buffered }

	public enum CheckStyles { Native, Style1, Style2, Style3, Style4 }

	public class RadioGroupItem
	{
		public object Value;
		public string Description;

		public RadioGroupItem(object value, string description)
		{
			Value = value;
			Description = description;
		}
	}

	public class EditorButton
	{
		public ButtonPredefines Kind;
		public string Caption;
		public bool Enabled = true;
		public bool Visible = true;

		public EditorButton() : this(ButtonPredefines.Combo) { }

		public EditorButton(ButtonPredefines kind) { Kind = kind; }

		public EditorButton(ButtonPredefines kind, string caption, int width, bool enabled, bool visible, bool isLeft, ImageLocation imageLocation, Image image, KeyShortcut shortcut, AppearanceObject appearance, string toolTip, object tag, object superTip, bool enableImageTransparency)
		{
			Kind = kind;
			Caption = caption;
			Enabled = enabled;
			Visible = visible;
		}
	}

	public class EditorButtonCollection : List<EditorButton>
	{
	}

	public class ButtonPressedEventArgs : EventArgs
	{
		public EditorButton Button;
		public ButtonPressedEventArgs(EditorButton button) { Button = button; }
	}

	public delegate void ButtonPressedEventHandler(object sender, ButtonPressedEventArgs e);

	/// <summary>The items of a combo box; with a mirror (a combo box's own items) every change is made there too.</summary>
	public class ComboBoxItemCollection : Collection<object>
	{
		internal ComboBox.ObjectCollection Mirror;
		internal Action Inserted;

		public void AddRange(object[] items)
		{
			foreach (object item in items) Add(item);
		}

		protected override void InsertItem(int index, object item)
		{
			base.InsertItem(index, item);
			if (Mirror != null) Mirror.Insert(index, item);
			if (Inserted != null) Inserted();
		}

		protected override void SetItem(int index, object item)
		{
			base.SetItem(index, item);
			if (Mirror != null) Mirror[index] = item;
		}

		protected override void RemoveItem(int index)
		{
			base.RemoveItem(index);
			if (Mirror != null) Mirror.RemoveAt(index);
		}

		protected override void ClearItems()
		{
			base.ClearItems();
			if (Mirror != null) Mirror.Clear();
		}
	}

	/// <summary>A value about to change: a handler may replace NewValue or cancel.</summary>
	public class ChangingEventArgs : CancelEventArgs
	{
		public readonly object OldValue;
		public object NewValue;

		public ChangingEventArgs(object oldValue, object newValue)
		{
			OldValue = oldValue;
			NewValue = newValue;
		}
	}

	public delegate void ChangingEventHandler(object sender, ChangingEventArgs e);

	/// <summary>An item of a checked list box: value, text and check state.</summary>
	public partial class CheckedListBoxItem
	{
		internal CheckedListBoxControl owner;
		internal CheckState state;

		public CheckedListBoxItem(object value, string description, CheckState checkState)
		{
			Value = value;
			Description = description;
			state = checkState;
		}

		public CheckedListBoxItem(object value, string description) : this(value, description, CheckState.Unchecked) { }

		public object Value { get; set; }
		public string Description { get; set; }

		public CheckState CheckState
		{
			get { return state; }
			set
			{
				state = value;
				if (owner != null) owner.ItemStateSet(this);
			}
		}

		public override string ToString() { return Description ?? Convert.ToString(Value); }
	}

	public partial class CheckedListBoxItemCollection : Collection<CheckedListBoxItem>
	{
		readonly CheckedListBoxControl owner;

		public CheckedListBoxItemCollection(CheckedListBoxControl owner) { this.owner = owner; }

		public void AddRange(CheckedListBoxItem[] items)
		{
			foreach (CheckedListBoxItem i in items) Add(i);
		}

		protected override void InsertItem(int index, CheckedListBoxItem item)
		{
			base.InsertItem(index, item);
			item.owner = owner;
			owner.ItemInserted(index, item);
		}

		protected override void RemoveItem(int index)
		{
			this[index].owner = null;
			base.RemoveItem(index);
			owner.ItemRemoved(index);
		}

		protected override void ClearItems()
		{
			while (Count > 0) RemoveItem(Count - 1);
		}

		/// <summary>
		/// enabled is ignored: the item can always be checked here, while DevExpress shows a
		/// disabled item that the user can't check.
		/// </summary>
		public int Add(object value, string description, CheckState checkState, bool enabled)
		{
			Add(new CheckedListBoxItem(value, description, checkState));
			return Count - 1;
		}

		/// <summary>Adds an unchecked item of the value (the item itself when it is one), shown by the value's text.</summary>
		public int Add(object value)
		{
			base.Add(value as CheckedListBoxItem ?? new CheckedListBoxItem(value, null));
			return Count - 1;
		}
	}

	/// <summary>The item's index and its new check state.</summary>
	public partial class ItemCheckEventArgs : EventArgs
	{
		public int Index { get; private set; }
		public CheckState State { get; private set; }

		public ItemCheckEventArgs(int index, CheckState state)
		{
			Index = index;
			State = state;
		}
	}

	public delegate void ItemCheckEventHandler(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e);

	/// <summary>The value an editor shows and the text it shows for it, which a handler may replace.</summary>
	public class CustomDisplayTextEventArgs : EventArgs
	{
		public readonly object Value;
		public string DisplayText;

		public CustomDisplayTextEventArgs(object value, string displayText)
		{
			Value = value;
			DisplayText = displayText;
		}
	}

	public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);

	/// <summary>An edited value about to be taken: a handler may make it not Valid.</summary>
	public class BaseContainerValidateEditorEventArgs : EventArgs
	{
		public object Value;
		public bool Valid = true;
		public string ErrorText;

		public BaseContainerValidateEditorEventArgs(object value) { Value = value; }
	}

	public delegate void BaseContainerValidateEditorEventHandler(object sender, BaseContainerValidateEditorEventArgs e);

	/// <summary>The direction of a spin; Handled tells that a handler has changed the value itself.</summary>
	public class SpinEventArgs : EventArgs
	{
		public bool IsSpinUp { get; private set; }
		public bool Handled { get; set; }

		public SpinEventArgs(bool isSpinUp) { IsSpinUp = isSpinUp; }
	}

	public delegate void SpinEventHandler(object sender, SpinEventArgs e);
}

namespace DevExpress.XtraEditors.Mask
{
	public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom }

	public enum AutoCompleteType { Default, None, Strong, Optimistic }

	public class MaskProperties
	{
		public AutoCompleteType AutoComplete;
		public bool BeepOnError;
		public string EditMask;
		public bool IgnoreMaskBlank;
		public MaskType MaskType;
		public char PlaceHolder;
		public bool SaveLiteral;
		public bool ShowPlaceHolders;
		public bool UseMaskAsDisplayFormat;
	}
}

namespace DevExpress.XtraEditors.Repository
{
	/// <summary>The settings of an editor.</summary>
	public class RepositoryItem : Component, ISupportInitialize
	{
		public string Name { get; set; }
		public string AccessibleDescription { get; set; }
		public string AccessibleName { get; set; }
		public bool AutoHeight { get; set; } = true;
		public BorderStyles BorderStyle { get; set; }

		public void BeginInit() { }

		public void EndInit() { }
	}

	public class RepositoryItemTextEdit : RepositoryItem
	{
		public MaskProperties Mask { get; } = new MaskProperties();
		public string NullValuePrompt { get; set; }
		public bool NullValuePromptShowForEmptyValue { get; set; }
		public EditValueChangedFiringMode EditValueChangedFiringMode { get; set; }
		public int MaxLength { get; set; }
	}

	public class RepositoryItemButtonEdit : RepositoryItemTextEdit
	{
		public EditorButtonCollection Buttons { get; } = new EditorButtonCollection();
		public TextEditStyles TextEditStyle { get; set; }
		public event ButtonPressedEventHandler ButtonClick;
	}

	public class RepositoryItemSpinEdit : RepositoryItemButtonEdit
	{
		readonly NumericUpDown owner;

		public RepositoryItemSpinEdit(NumericUpDown owner) { this.owner = owner; }

		/// <summary>The settings of the spinners of a grid column, kept in a spinner of its own.</summary>
		public RepositoryItemSpinEdit() : this(new NumericUpDown()) { }

		public decimal MinValue { get { return owner.Minimum; } set { owner.Minimum = value; } }
		public decimal MaxValue { get { return owner.Maximum; } set { owner.Maximum = value; } }
		/// <summary>
		/// True sets two decimal places on the spinner here, so the value always shows two digits
		/// after the point; in DevExpress IsFloatValue only lets the value have a fraction, and the
		/// digits shown follow the format.
		/// </summary>
		public bool IsFloatValue { get { return owner.DecimalPlaces > 0; } set { owner.DecimalPlaces = value ? 2 : 0; } }
		public decimal Increment { get { return owner.Increment; } set { owner.Increment = value; } }
	}

	public class RepositoryItemComboBox : RepositoryItemButtonEdit
	{
		public readonly ComboBoxItemCollection Items = new ComboBoxItemCollection();
		public bool AutoComplete = true;
		public int MaxLength { get; set; }

		public event KeyPressEventHandler KeyPress;
	}

	public class RepositoryItemDateEdit : RepositoryItemButtonEdit
	{
		public DateTime MinValue = DateTime.MinValue, MaxValue = DateTime.MaxValue;
		public readonly FormatInfo DisplayFormat = new FormatInfo(), EditFormat = new FormatInfo();
		public readonly RepositoryItemButtonEdit VistaTimeProperties = new RepositoryItemButtonEdit();
	}

	public class RepositoryItemCollection : List<RepositoryItem>
	{
	}

	public class RepositoryItemCheckEdit : RepositoryItem
	{
		readonly CheckBox owner;
		string caption;

		public RepositoryItemCheckEdit() { }

		public RepositoryItemCheckEdit(CheckBox owner) { this.owner = owner; }

		public string Caption { get { return owner == null ? caption : owner.Text; } set { caption = value; if (owner != null) owner.Text = value; } }
		public string DisplayValueChecked { get; set; }
		public string DisplayValueGrayed { get; set; }
		public string DisplayValueUnchecked { get; set; }
		public AppearanceObject Appearance { get; } = new AppearanceObject();
		public HorzAlignment GlyphAlignment { get; set; }
		public bool UseParentBackground { get; set; }
		public CheckStyles CheckStyle { get; set; }
		/// <summary>The radio group the check edit belongs to; -1 for none.</summary>
		public int RadioGroupIndex { get; set; } = -1;
	}

	public class RepositoryItemRadioGroup : RepositoryItem
	{
		public RepositoryItemRadioGroup(RadioGroup owner) { Items = new RadioGroupItemCollection(owner); }

		public int Columns { get; set; }

		public RadioGroupItemCollection Items { get; private set; }
	}

	public class RadioGroupItemCollection : List<RadioGroupItem>
	{
		readonly RadioGroup owner;

		public RadioGroupItemCollection(RadioGroup owner) { this.owner = owner; }

		/// <summary>
		/// Only AddRange rebuilds the buttons. Add, Insert, Remove or Clear change the list but no
		/// button here, whereas a DevExpress RadioGroup follows every change of its Items.
		/// </summary>
		public new void AddRange(IEnumerable<RadioGroupItem> items)
		{
			base.AddRange(items);
			owner.Rebuild();
		}
	}

	public class RepositoryItemProgressBar : RepositoryItem
	{
		readonly ProgressBar owner;

		public RepositoryItemProgressBar(ProgressBar owner) { this.owner = owner; }

		public int Maximum { get { return owner.Maximum; } set { owner.Maximum = value; } }
		/// <summary>
		/// ShowTitle is only held: no percentage text is drawn on the bar here, unlike a DevExpress
		/// ProgressBarControl.
		/// </summary>
		public bool ShowTitle { get; set; }
	}
}
