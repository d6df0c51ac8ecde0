// Stand-in for the commercial UI library's editors: each derives from the nearest WinForms control;
// the Properties objects (repository items) are plain holders of what is set.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraEditors.Mask;
using DevExpress.XtraEditors.Repository;

namespace DevExpress.XtraEditors
{
	public class XtraForm : Form
	{
	}

	public class LabelControl : Label
	{
		public readonly AppearanceObject Appearance = new AppearanceObject();
	}

	public class SimpleButton : Button
	{
	}

	public class TextEdit : TextBox
	{
		public readonly RepositoryItemTextEdit Properties = new RepositoryItemTextEdit();

		public event EventHandler EditValueChanged;

		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (EditValueChanged != null) EditValueChanged(this, e);
		}
	}

	/// <summary>A combo box whose Properties.Items are its items.</summary>
	public class ComboBoxEdit : ComboBox
	{
		public readonly RepositoryItemComboBox Properties = new RepositoryItemComboBox();

		public ComboBoxEdit() { Properties.Items.Mirror = Items; }

		public object EditValue { get { return SelectedItem; } set { SelectedItem = value; } }
	}

	/// <summary>A date picker that keeps the whole time set to it and asks EditValueChanging before it takes a new one.</summary>
	public class DateEdit : DateTimePicker
	{
		public readonly RepositoryItemDateEdit Properties = new RepositoryItemDateEdit();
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

		protected override void OnCreateControl()
		{
			base.OnCreateControl();
			if (Properties.DisplayFormat.FormatString == null) return;
			Format = DateTimePickerFormat.Custom;
			CustomFormat = Properties.DisplayFormat.FormatString;
		}
	}
}

namespace DevExpress.XtraEditors.Repository
{
	public class RepositoryItem : Component, ISupportInitialize
	{
		public string Name, AccessibleName, AccessibleDescription;
		public bool AutoHeight = true;

		public void BeginInit() { }

		public void EndInit() { }
	}

	public class RepositoryItemCollection : List<RepositoryItem>
	{
	}

	public class RepositoryItemCheckEdit : RepositoryItem
	{
	}

	public class RepositoryItemTextEdit : RepositoryItem
	{
		public readonly MaskProperties Mask = new MaskProperties();
		public string NullValuePrompt;
		public bool NullValuePromptShowForEmptyValue;
	}

	public class RepositoryItemButtonEdit : RepositoryItemTextEdit
	{
		public readonly EditorButtonCollection Buttons = new EditorButtonCollection();
		public TextEditStyles TextEditStyle;
	}

	public class RepositoryItemComboBox : RepositoryItemButtonEdit
	{
		public readonly ComboBoxItemCollection Items = new ComboBoxItemCollection();
		public bool AutoComplete = true;

		public event KeyPressEventHandler KeyPress;
	}

	public class RepositoryItemDateEdit : RepositoryItemButtonEdit
	{
		public DateTime MinValue = DateTime.MinValue, MaxValue = DateTime.MaxValue;
		public readonly FormatInfo DisplayFormat = new FormatInfo(), EditFormat = new FormatInfo();
		public EditValueChangedFiringMode EditValueChangedFiringMode;
		public readonly RepositoryItemButtonEdit VistaTimeProperties = new RepositoryItemButtonEdit();
	}
}

namespace DevExpress.XtraEditors.Controls
{
	public enum ButtonPredefines { Glyph, Combo, Ellipsis, Close }

	public enum TextEditStyles { Standard, DisableTextEditor, HideTextEditor }

	public enum EditValueChangedFiringMode { Default, Buffered }

	public class EditorButton
	{
		public ButtonPredefines Kind;

		public EditorButton() : this(ButtonPredefines.Ellipsis) { }

		public EditorButton(ButtonPredefines kind) { Kind = kind; }
	}

	public class EditorButtonCollection : List<EditorButton>
	{
	}

	/// <summary>The items of a combo box; with a mirror (a combo box's own items) every change is made there too.</summary>
	public class ComboBoxItemCollection : Collection<object>
	{
		internal ComboBox.ObjectCollection Mirror;

		public void AddRange(object[] items)
		{
			foreach (object item in items) Add(item);
		}

		protected override void InsertItem(int index, object item)
		{
			base.InsertItem(index, item);
			if (Mirror != null) Mirror.Insert(index, item);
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
}

namespace DevExpress.XtraEditors.Mask
{
	public enum AutoCompleteType { Default, None, Strong, Optimistic }

	public enum MaskType { None, DateTime, DateTimeAdvancingCaret, Numeric, RegEx, Regular, Simple, Custom }

	public class MaskProperties
	{
		public AutoCompleteType AutoComplete;
		public bool BeepOnError, IgnoreMaskBlank, SaveLiteral, ShowPlaceHolders, UseMaskAsDisplayFormat;
		public string EditMask;
		public MaskType MaskType;
		public char PlaceHolder;
	}
}
