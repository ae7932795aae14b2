using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace LORDELIN.Utilities
{
  /// <summary>
  /// A dialog for choosing the set bits of an enum value.
  /// </summary>
  public class FlagsForm : Form
  {
    /// <summary>
    /// Holds the candidate flag values. Value holds the combined result.
    /// </summary>
    private IConvertible[] all_values;
    /// <summary>
    /// NumOfBytes and bitCount size the selection to the underlying type of the enum.
    /// </summary>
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
    private int bitCount;
  }   //===eof=========
}    // namespace LORDELIN.Utilities
