/*
 * Dialog that edits a value of any enum type as one check box per member. Set EnumType, and
 * optionally Value, before showing it, because Load builds the list from them. Each check change
 * ORs the checked members' bits and shows the enum's text for the result. OK stores that result in
 * Value with DialogResult.OK, and Cancel leaves Value as it was.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace LORDELIN.Utilities
{
  public class FlagsForm : Form
  {
    /// <summary>
    /// Members in Enum.GetValues order, which matches the list index.
    /// </summary>
    private IConvertible[] all_values;
    public int NumOfBytes { get; private set; }
    public Type EnumType { get; set; }
    public IConvertible Value { get; set; }

    private Type EnumType_Under;
    private string FlaggedValue;

    private IContainer components;
    public CheckedListBox TheCheckedListBox;
    private Button button1;
    private Button button2;
    private TableLayoutPanel tableLayoutPanel1;
    private TableLayoutPanel tableLayoutPanel2;
    private TableLayoutPanel tableLayoutPanel3;
    private Label label1;
    private TextBox textBox1;
    private FlowLayoutPanel flowLayoutPanel1;
    private Button button3;
    private Button button4;
    /// <summary>
    /// Width of the underlying type in bits; ToBits uses it to cut sign extension.
    /// </summary>
    private int bitCount;

    public FlagsForm()
    {
      InitializeComponent();
    }

    /// <summary>
    /// Lists one CheckItem per value of EnumType, checked where its bits are set in Value.
    /// </summary>
    private void FlagsForm_Load(object sender, EventArgs e)
    {
      // EnumType must be set by now; if it is null, GetUnderlyingType throws.
      EnumType_Under = Enum.GetUnderlyingType(EnumType);
      // For example, byte gives 1 and 8 bits, int gives 4 and 32 bits.
      NumOfBytes = Marshal.SizeOf(EnumType_Under);
      bitCount = NumOfBytes * 8;
      Array values = Enum.GetValues(EnumType);
      all_values = new IConvertible[values.Length];
      // A null Value checks no boxes.
      ulong current = Value == null ? 0 : ToBits(Value);
      for (int i = 0; i < values.Length; i++)
      {
        all_values[i] = (IConvertible)values.GetValue(i);
        CheckItem item = new CheckItem();
        item.Value = ToBits(all_values[i]);
        item.Title = Enum.GetName(EnumType, all_values[i]) + " - " + ((Enum)all_values[i]).ToString("D");
        // A member is checked only when it is nonzero and all its bits are in current. With
        // Read=1, Write=2, ReadWrite=3 and current=1, only Read is checked, and a zero member
        // never is.
        TheCheckedListBox.Items.Add(item, item.Value != 0 && (current & item.Value) == item.Value);
      }
      // Index -1 matches no item, so this simply ORs the current check states.
      ShowFlagged(Combine(-1, CheckState.Unchecked));
    }

    /// <summary>
    /// The bits of an enum value, cut to the width of the underlying type.
    /// </summary>
    private ulong ToBits(IConvertible v)
    {
      // ToInt64 would overflow for a ulong value above long.MaxValue.
      if (EnumType_Under == typeof(ulong))
        return v.ToUInt64(null);
      ulong bits = unchecked((ulong)v.ToInt64(null));
      // sbyte -1 becomes 0xFFFF…FF and is masked to 0xFF. At 64 bits the mask is skipped, because
      // 1UL<<64 shifts by 0 and would give mask 0.
      return bitCount < 64 ? bits & ((1UL << bitCount) - 1) : bits;
    }

    /// <summary>
    /// The bits of the checked items, taking the item at index as about to be in the given state.
    /// </summary>
    private ulong Combine(int index, CheckState state)
    {
      ulong bits = 0;
      // ItemCheck fires before the box changes, so the item being changed takes the new state
      // passed in rather than GetItemChecked.
      for (int i = 0; i < TheCheckedListBox.Items.Count; i++)
        if (i == index ? state == CheckState.Checked : TheCheckedListBox.GetItemChecked(i))
          bits |= ((CheckItem)TheCheckedListBox.Items[i]).Value;
      return bits;
    }

    private void ShowFlagged(ulong bits)
    {
      // Enum.ToObject accepts the ulong directly; ToString shows member names or a number.
      FlaggedValue = Enum.ToObject(EnumType, bits).ToString();
      textBox1.Text = FlaggedValue;
    }

    private void TheCheckedListBox_ItemCheck(object sender, ItemCheckEventArgs e)
    {
      // Runs before the state change commits, which is why Combine is given the new state.
      ShowFlagged(Combine(e.Index, e.NewValue));
    }

    private void button1_Click(object sender, EventArgs e)
    {
      // Value is set here before the dialog closes, so a caller that reads it after an OK result
      // sees the checked bits.
      Value = (IConvertible)Enum.ToObject(EnumType, Combine(-1, CheckState.Unchecked));
      DialogResult = DialogResult.OK;
    }

    /// <summary>
    /// button3 checks every item, button4 clears them all.
    /// </summary>
    private void button3_4_Click(object sender, EventArgs e)
    {
      // Each SetItemChecked raises ItemCheck, so the text box updates for every item.
      for (int i = 0; i < TheCheckedListBox.Items.Count; i++)
        TheCheckedListBox.SetItemChecked(i, sender == button3);
    }

    #region Windows Form Designer generated code

    private void InitializeComponent()
    {
      this.TheCheckedListBox = new System.Windows.Forms.CheckedListBox();
      this.button1 = new System.Windows.Forms.Button();
      this.button2 = new System.Windows.Forms.Button();
      this.button3 = new System.Windows.Forms.Button();
      this.button4 = new System.Windows.Forms.Button();
      this.label1 = new System.Windows.Forms.Label();
      this.textBox1 = new System.Windows.Forms.TextBox();
      this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
      this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
      this.tableLayoutPanel3 = new System.Windows.Forms.TableLayoutPanel();
      this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
      this.tableLayoutPanel1.SuspendLayout();
      this.tableLayoutPanel2.SuspendLayout();
      this.tableLayoutPanel3.SuspendLayout();
      this.flowLayoutPanel1.SuspendLayout();
      this.SuspendLayout();
      //
      // TheCheckedListBox
      //
      this.TheCheckedListBox.CheckOnClick = true;
      this.TheCheckedListBox.DisplayMember = "Title";
      this.TheCheckedListBox.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TheCheckedListBox.Name = "TheCheckedListBox";
      this.TheCheckedListBox.ItemCheck += new System.Windows.Forms.ItemCheckEventHandler(this.TheCheckedListBox_ItemCheck);
      //
      // label1
      //
      this.label1.Anchor = System.Windows.Forms.AnchorStyles.Left;
      this.label1.AutoSize = true;
      this.label1.Name = "label1";
      this.label1.Text = "Value:";
      //
      // textBox1
      //
      this.textBox1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.textBox1.Name = "textBox1";
      this.textBox1.ReadOnly = true;
      //
      // button1
      //
      this.button1.Name = "button1";
      this.button1.Text = "OK";
      this.button1.Click += new System.EventHandler(this.button1_Click);
      //
      // button2
      //
      this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.button2.Name = "button2";
      this.button2.Text = "Cancel";
      //
      // button3
      //
      this.button3.Name = "button3";
      this.button3.Text = "Check All";
      this.button3.Click += new System.EventHandler(this.button3_4_Click);
      //
      // button4
      //
      this.button4.Name = "button4";
      this.button4.Text = "Clear All";
      this.button4.Click += new System.EventHandler(this.button3_4_Click);
      //
      // flowLayoutPanel1
      //
      this.flowLayoutPanel1.AutoSize = true;
      this.flowLayoutPanel1.Controls.Add(this.button3);
      this.flowLayoutPanel1.Controls.Add(this.button4);
      this.flowLayoutPanel1.Name = "flowLayoutPanel1";
      //
      // tableLayoutPanel2
      //
      this.tableLayoutPanel2.AutoSize = true;
      this.tableLayoutPanel2.ColumnCount = 2;
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel2.Controls.Add(this.label1, 0, 0);
      this.tableLayoutPanel2.Controls.Add(this.textBox1, 1, 0);
      this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel2.Name = "tableLayoutPanel2";
      this.tableLayoutPanel2.RowCount = 1;
      //
      // tableLayoutPanel3
      //
      this.tableLayoutPanel3.AutoSize = true;
      this.tableLayoutPanel3.ColumnCount = 3;
      this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel3.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      this.tableLayoutPanel3.Controls.Add(this.flowLayoutPanel1, 0, 0);
      this.tableLayoutPanel3.Controls.Add(this.button1, 1, 0);
      this.tableLayoutPanel3.Controls.Add(this.button2, 2, 0);
      this.tableLayoutPanel3.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel3.Name = "tableLayoutPanel3";
      this.tableLayoutPanel3.RowCount = 1;
      //
      // tableLayoutPanel1
      //
      this.tableLayoutPanel1.ColumnCount = 1;
      this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel2, 0, 0);
      this.tableLayoutPanel1.Controls.Add(this.TheCheckedListBox, 0, 1);
      this.tableLayoutPanel1.Controls.Add(this.tableLayoutPanel3, 0, 2);
      this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
      this.tableLayoutPanel1.Name = "tableLayoutPanel1";
      this.tableLayoutPanel1.RowCount = 3;
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
      //
      // FlagsForm
      //
      this.AcceptButton = this.button1;
      this.CancelButton = this.button2;
      this.ClientSize = new System.Drawing.Size(360, 320);
      this.Controls.Add(this.tableLayoutPanel1);
      this.Name = "FlagsForm";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Flags";
      this.Load += new System.EventHandler(this.FlagsForm_Load);
      this.tableLayoutPanel1.ResumeLayout(false);
      this.tableLayoutPanel1.PerformLayout();
      this.tableLayoutPanel2.ResumeLayout(false);
      this.tableLayoutPanel2.PerformLayout();
      this.tableLayoutPanel3.ResumeLayout(false);
      this.tableLayoutPanel3.PerformLayout();
      this.flowLayoutPanel1.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    #endregion
  }   //===eof=========
}    // namespace LORDELIN.Utilities
