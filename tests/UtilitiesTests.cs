/*
 * xUnit tests for the LORDELIN.Utilities helpers: bit and byte holders indexed from the right,
 * BER-style TLV lengths, nested TLV and ASN.1 trees, the FlagsForm dialog, the two message pumps
 * and AccurateTime. The assembly attribute turns off parallel test runs, so the tests that swap
 * Console.Out or the thread culture, or open forms, run one at a time.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using LORDELIN.Utilities;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Security.Tests
{
    public class UtilitiesTests
    {
        [Flags]
        public enum Access : short { None = 0, Read = 1, Write = 2, Execute = 4, All = -1 }

        [Fact]
        public void BitMapCountsAndFindsOnesFromTheRight()
        {
            // The bytes 0x24 0x00 0x80 hold three one bits. Counting from the right, 0x80 is bit
            // 7, and 0x24 in the first byte holds bits 16+5=21 and 16+2=18, so the leftmost is 21.
            BitMap map = new BitMap(new byte[] { 0x24, 0x00, 0x80 });
            Assert.Equal(3, map.CountBits);
            Assert.Equal(21, map.LeftMost.Index);
            Assert.Equal(7, map.RightMost.Index);
            // An all-zero map is expected to give the single NOT_FOUND instance, which Assert.Same
            // compares by reference.
            Assert.Same(IndexFromRight.NOT_FOUND, new BitMap(new byte[2]).LeftMost);
            Assert.Same(IndexFromRight.NOT_FOUND, new BitMap(new byte[2]).RightMost);
        }

        [Fact]
        public void ByteHoldersIndexAndSize()
        {
            ArrayFromRight a = new ArrayFromRight(new byte[] { 1, 2, 3, 4 });
            // Index 0 from the right is the last byte, 4, and index 3 is the first byte, so
            // writing it is expected to show in NormalArray[0].
            Assert.Equal(4, a[new IndexFromRight(0)]);
            a[new IndexFromRight(3)] = 9;
            Assert.Equal(9, a.NormalArray[0]);

            ByteQueue q = new ByteQueue();
            Assert.Equal(ByteQueue.DEFAULT_CAPACITY, q.Capacity);
            Assert.Equal(0, q.Length);

            ByteArray b = new ByteArray { Bytes = new byte[] { 5, 6 } };
            b[1] = 7;
            Assert.Equal(7, b.Bytes[1]);
        }

        [Fact]
        public void StrLengthUsesBerForms()
        {
            TLV tlv = new TLV();
            tlv.Length = 5;
            // A length below 0x80 takes one byte. 0xC8 (200) needs the prefix 81 and one length
            // byte, and 0x100 (256) needs 82 and two bytes.
            Assert.Equal("05", tlv.strLength);
            tlv.Length = 0xC8;
            Assert.Equal("81C8", tlv.strLength);
            tlv.Length = 0x100;
            Assert.Equal("820100", tlv.strLength);
        }

        [Fact]
        public void CompositeTlvFindsTagInNestedTree()
        {
            TLV leaf = new TLV { Tag = new byte[] { 0x9F, 0x02 }, Value = new byte[] { 1, 2 } };
            CompositeTLV inner = new CompositeTLV { Tag = new byte[] { 0x70 } };
            inner.InnerObjects.Add(new TLV { Tag = new byte[] { 0x5A }, Value = new byte[] { 3 } });
            inner.InnerObjects.Add(leaf);
            CompositeTLV root = new CompositeTLV { Tag = new byte[] { 0x6F } };
            root.InnerObjects.Add(inner);

            // Looked up by the single byte 0x9F, the two-byte tag 9F 02 is expected to be found
            // two levels down. The string "0.1" is a path of child indexes: the second child of
            // the first child.
            Assert.Same(leaf, root[0x9F]);
            Assert.Same(leaf, root["0.1"]);
            Assert.Null(root[0x84]);
            // The root's Value is expected to be the leaf values joined in tree order, 3 then 1
            // and 2, with no child tags or lengths.
            Assert.Equal(new byte[] { 3, 1, 2 }, root.Value);
        }

        [Fact]
        public void SetLengthAfterNesting()
        {
            CompositeTLV inner = new CompositeTLV { Tag = new byte[] { 0x70 } };
            inner.InnerObjects.Add(new TLV { Tag = new byte[] { 0x5A }, Value = new byte[200] });
            CompositeTLV root = new CompositeTLV { Tag = new byte[] { 0x6F } };
            root.InnerObjects.Add(inner);
            root.InnerObjects.Add(new TLV { Tag = new byte[] { 0x84 }, Value = new byte[3] });
            // As the class comments tell a caller outside the class to do it.
            root.GetType().InvokeMember("SetLength", BindingFlags.InvokeMethod, null, root, null);
            // The length counts only value bytes: 200 + 3 = 203 = 0xCB, which is above 0x7F and so
            // takes the 81 form.
            Assert.Equal(203, root.Length);
            Assert.Equal("81CB", root.strLength);

            CompositeAsn1 asn = new CompositeAsn1();
            CompositeAsn1 seq = new CompositeAsn1();
            seq.InnerObjects.Add(new Asn1 { Tag = 0x02, Value = new byte[] { 1, 2 } });
            asn.InnerObjects.Add(seq);
            asn.InnerObjects.Add(new Asn1 { Tag = 0x04, Value = new byte[] { 3 } });
            asn.SetLength();
            // The same rule holds for ASN.1: values 1, 2 and 3 give a length of 3. Path "2" is
            // past the two children and is expected to give null, not an exception.
            Assert.Equal(3, asn.Length);
            Assert.Equal(new byte[] { 1, 2, 3 }, asn.Value);
            Assert.Equal(0x02, asn["0.0"].Tag);
            Assert.Null(asn["2"]);
        }

        [Fact]
        public void FlagsFormOkTakesCheckedItemsAndCancelKeepsValue()
        {
            using (FlagsForm form = new FlagsForm { EnumType = typeof(Access), Value = Access.Read })
            {
                bool readChecked = false;
                form.Shown += delegate
                {
                    // Index 1 is Read only if the list shows every member in declaration order
                    // with None at 0, which also makes 3 Execute and 4 All.
                    readChecked = form.TheCheckedListBox.GetItemChecked(1);
                    form.TheCheckedListBox.SetItemChecked(1, false);
                    form.TheCheckedListBox.SetItemChecked(3, true);
                    ((IButtonControl)form.AcceptButton).PerformClick();
                };
                Assert.Equal(DialogResult.OK, form.ShowDialog());
                Assert.True(readChecked);
                Assert.Equal(Access.Execute, form.Value);
            }
            using (FlagsForm form = new FlagsForm { EnumType = typeof(Access), Value = Access.Write })
            {
                form.Shown += delegate
                {
                    // Checking All and then cancelling is expected to leave Value at Write.
                    form.TheCheckedListBox.SetItemChecked(4, true);
                    ((IButtonControl)form.CancelButton).PerformClick();
                };
                Assert.Equal(DialogResult.Cancel, form.ShowDialog());
                Assert.Equal(Access.Write, form.Value);
            }
        }

        [Fact]
        public void MessagePumpsDeliverInOrder()
        {
            using (Form form = new Form())
            {
                RichTextBox box = new RichTextBox();
                form.Controls.Add(box);
                form.Show();
                RichTextBoxMessagePump pump = new RichTextBoxMessagePump(box);
                pump.Start();
                pump.PostMessage("one");
                pump.PostMessage("two");
                pump.PostMessage(3);
                // The box is read while DoEvents runs the form's message queue, for up to ten
                // seconds. The int 3 is expected to appear as the text "3".
                for (DateTime until = DateTime.Now.AddSeconds(10); !box.Text.Contains("3") && DateTime.Now < until; )
                    Application.DoEvents();
                pump.Stop();
                Assert.Equal(new[] { "one", "two", "3" }, new[] { box.Lines[0], box.Lines[1], box.Lines[2] });
            }

            // Console.Out is swapped for a StringWriter to catch the pump's output, and finally
            // restores it even if the pump throws.
            TextWriter console = Console.Out;
            StringWriter written = new StringWriter();
            Console.SetOut(written);
            try
            {
                CommandMessagePump pump = new CommandMessagePump { LoopInterval = 1 };
                pump.Start();
                pump.PostMessage("hello");
                // This polls every 10 ms, up to 1000 times or about ten seconds, until the first
                // output appears.
                for (int i = 0; i < 1000 && written.ToString() == ""; i++)
                    Thread.Sleep(10);
                pump.Stop();
            }
            finally
            {
                Console.SetOut(console);
            }
            // Exactly one line is expected, so the message must be written once only before Stop.
            Assert.Equal("hello" + Environment.NewLine, written.ToString());
        }

        [Fact]
        public void AccurateTimeAdvances()
        {
            DateTime first = AccurateTime.Now;
            System.Threading.Thread.Sleep(20);
            TimeSpan passed = AccurateTime.Now - first;
            // A 20 ms sleep must measure between 15 and 2000 ms.
            Assert.InRange(passed.TotalMilliseconds, 15, 2000);
        }
    }
}
