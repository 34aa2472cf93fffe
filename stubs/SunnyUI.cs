// Stand-in for the Sunny.UI control library (not served here): each control is a thin subclass of
// the matching Windows Forms control, the designer's style properties are plain properties, and
// the dialogs are Windows Forms message boxes.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Sunny.UI
{
    public enum UIStyle { Colorful, Orange }

    public enum UIDropDownStyle { DropDown, DropDownList }

    public class BaseConfig<T> where T : BaseConfig<T>, new()
    {
        private static T current;
        public static T Current => current ??= new T();
    }

    public static class UIMessageBox
    {
        /// <summary>When set (by a test), answers each dialog in place of a person.</summary>
        public static Func<string, bool> Answer;

        /// <summary>
        /// style is ignored here, whereas the library colours the dialog with it. Answer exists
        /// only in this stub, and when set it replaces every dialog.
        /// </summary>
        public static bool ShowMessageDialog(string message, string title, bool showCancelButton, UIStyle style)
        {
            if (Answer != null) return Answer(message);
            var buttons = showCancelButton ? MessageBoxButtons.OKCancel : MessageBoxButtons.OK;
            return MessageBox.Show(message, title, buttons) == DialogResult.OK;
        }
    }

    public static class UIMessageTip
    {
        /// <summary>
        /// This stub shows a modal box that waits for OK and ignores delay, point, style and
        /// isCenter. The library instead shows a tip that closes by itself after delay
        /// milliseconds.
        /// </summary>
        public static void ShowOk(string text, int delay, object point, object style, bool isCenter)
        {
            UIMessageBox.ShowMessageDialog(text, "", false, UIStyle.Colorful);
        }
    }

    public static class StringEx
    {
        /// <summary>The text after the last separator, or the whole text when it has none.</summary>
        public static string SplitLast(this string text, string separator, bool ignoreCase = false)
        {
            int i = text.LastIndexOf(separator, ignoreCase ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal);
            return i < 0 ? text : text.Substring(i + separator.Length);
        }

        /// <summary>The text before the last separator, or the whole text when it has none.</summary>
        public static string SplitBeforeLast(this string text, string separator)
        {
            int i = text.LastIndexOf(separator, StringComparison.Ordinal);
            return i < 0 ? text : text.Substring(0, i);
        }

        public static int SplitSeparatorCount(this string text, string separator)
        {
            return text.Split(new[] { separator }, StringSplitOptions.None).Length - 1;
        }

        public static string ReplaceByEmpty(this string text, string[] values)
        {
            return values.Aggregate(text, (s, v) => s.Replace(v, ""));
        }
    }

    public class UIPage : Form
    {
        public bool AllowShowTitle { get; set; }
        public bool ShowTitle { get; set; }
        public Color RectColor { get; set; }
        public UIStyle Style { get; set; }
        public int Symbol { get; set; }
        public int PageIndex { get; set; }

        /// <summary>
        /// showMask is ignored here, whereas the library dims the page behind the dialog when it is
        /// set.
        /// </summary>
        public bool ShowAskDialog(string title, string message, UIStyle style = UIStyle.Colorful, bool showMask = false)
            => UIMessageBox.ShowMessageDialog(message, title, true, style);

        public void ShowWarningDialog(string message) => UIMessageBox.ShowMessageDialog(message, "Warning", false, UIStyle.Orange);

        public void ShowSuccessDialog(string message, bool showMask = false) => UIMessageBox.ShowMessageDialog(message, "Success", false, UIStyle.Colorful);
    }

    /// <summary>A dialog with OK and Cancel at its foot; OK raises ButtonOkClick, whose handler closes it with DialogResult OK, and then IsOK is set.</summary>
    public class UIEditForm : Form
    {
        protected readonly Button btnOK = new() { Text = "OK", Name = "btnOK" };
        protected readonly Button btnCancel = new() { Text = "Cancel", DialogResult = DialogResult.Cancel, Name = "btnCancel" };
        public event EventHandler ButtonOkClick;
        public bool IsOK { get; private set; }

        public UIEditForm()
        {
            var foot = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40, FlowDirection = FlowDirection.RightToLeft };
            foot.Controls.AddRange(new Control[] { btnCancel, btnOK });
            Controls.Add(foot);
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            btnOK.Click += (s, e) => { ButtonOkClick?.Invoke(this, e); IsOK = DialogResult == DialogResult.OK; };
        }

        public void Render() => StartPosition = FormStartPosition.CenterScreen;

        protected override void OnLoad(EventArgs e)
        {
            Controls[0].SendToBack();
            base.OnLoad(e);
        }
    }

    public class UILabel : Label
    {
        public UIStyle Style { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
    }

    public class UICheckBox : CheckBox
    {
        public Color CheckBoxColor { get; set; }
        public UIStyle Style { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
    }

    public class UIButton : Button
    {
        public Color FillColor { get; set; }
        public Color FillColor2 { get; set; }
        public Color FillHoverColor { get; set; }
        public Color FillPressColor { get; set; }
        public Color FillSelectedColor { get; set; }
        public Color RectColor { get; set; }
        public Color RectHoverColor { get; set; }
        public Color RectPressColor { get; set; }
        public Color RectSelectedColor { get; set; }
        public UIStyle Style { get; set; }
        public bool StyleCustomMode { get; set; }
        public Font TipsFont { get; set; }
        public Rectangle ZoomScaleRect { get; set; }

        public void ShowContextMenuStrip(ContextMenuStrip menu, int x, int y) => menu.Show(this, x, y);
    }

    public class UISymbolButton : UIButton
    {
        public bool IsCircle { get; set; }
        public int SymbolSize { get; set; }
        private int symbol;

        /// <summary>The symbol's code; shown as "+" for the add symbol and "⟳" otherwise.</summary>
        public int Symbol
        {
            get => symbol;
            // Only a text stands in for the symbol here, while the library draws the symbol's font
            // icon.
            set { symbol = value; Text = value == 61543 ? "+" : "⟳"; }
        }
    }

    public class UITextBox : TextBox
    {
        public enum UIEditType { String, Integer, Double }

        public Color ButtonFillColor { get; set; }
        public Color ButtonFillHoverColor { get; set; }
        public Color ButtonFillPressColor { get; set; }
        public Color ButtonRectColor { get; set; }
        public Color ButtonRectHoverColor { get; set; }
        public Color ButtonRectPressColor { get; set; }
        public Color FillColor2 { get; set; }
        public Color RectColor { get; set; }
        public Color ScrollBarColor { get; set; }
        public bool RightToLeftLayout { get; set; }
        public bool ShowText { get; set; }
        public UIStyle Style { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public UIEditType Type { get; set; }
        public string Watermark { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
    }

    public class UIComboBox : ComboBox
    {
        public Color FillColor { get; set; }
        public Color FillColor2 { get; set; }
        public int FilterMaxCount { get; set; }
        public Color ItemHoverColor { get; set; }
        public Color ItemSelectBackColor { get; set; }
        public Color ItemSelectForeColor { get; set; }
        public Color RectColor { get; set; }
        public UIStyle Style { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public string Watermark { get; set; }
        public Rectangle ZoomScaleRect { get; set; }

        public new UIDropDownStyle DropDownStyle
        {
            get => base.DropDownStyle == ComboBoxStyle.DropDownList ? UIDropDownStyle.DropDownList : UIDropDownStyle.DropDown;
            set => base.DropDownStyle = value == UIDropDownStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown;
        }
    }

    /// <summary>
    /// A text box (named CbText) with a drop-down of check-box tree nodes; checking nodes writes
    /// their texts into the box.
    /// </summary>
    public class UIComboTreeView : UserControl
    {
        private readonly UITextBox text = new() { Name = "CbText", Dock = DockStyle.Fill };
        private readonly TreeView tree = new() { CheckBoxes = true, Size = new Size(225, 160) };
        private readonly ToolStripDropDown dropDown = new();

        public UIComboTreeView()
        {
            var button = new Button { Text = "▾", Dock = DockStyle.Right, Width = 26 };
            button.Click += (s, e) => { tree.Width = Width; dropDown.Show(this, 0, Height); };
            dropDown.Items.Add(new ToolStripControlHost(tree) { AutoSize = false, Size = tree.Size });
            tree.AfterCheck += (s, e) => text.Text = ValueToString();
            Controls.Add(text);
            Controls.Add(button);
        }

        public bool CheckBoxes { get => tree.CheckBoxes; set => tree.CheckBoxes = value; }
        public TreeNodeCollection Nodes => tree.Nodes;
        public UIDropDownStyle DropDownStyle { get; set; }
        public Color FillColor { get; set; }
        public Color FillColor2 { get; set; }
        public Color RectColor { get; set; }
        public UIStyle Style { get; set; }
        public int SymbolRightSize { get; set; }
        public bool RightToLeftLayout { get; set; }
        public ContentAlignment TextAlignment { get; set; }
        public string Watermark { get; set; }
        public Rectangle ZoomScaleRect { get; set; }

        public override string Text { get => text.Text; set => text.Text = value; }

        /// <summary>The checked nodes' texts.</summary>
        public string ValueToString()
        {
            var all = new List<TreeNode>();
            void Walk(TreeNodeCollection nodes) { foreach (TreeNode n in nodes) { all.Add(n); Walk(n.Nodes); } }
            Walk(tree.Nodes);
            return string.Join("; ", all.Where(n => n.Checked).Select(n => n.Text));
        }
    }

    public class UIProcessBar : ProgressBar
    {
        public Color FillColor { get; set; }
        public Color RectColor { get; set; }
        public new UIStyle Style { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
    }

    /// <summary>A busy spinner: a turning arc while visible.</summary>
    public class UIProgressIndicator : Control
    {
        private readonly Timer timer = new() { Interval = 100 };
        private int angle;
        public UIStyle Style { get; set; }
        public Rectangle ZoomScaleRect { get; set; }

        public UIProgressIndicator()
        {
            timer.Tick += (s, e) => { angle = (angle + 30) % 360; Invalidate(); };
            VisibleChanged += (s, e) => timer.Enabled = Visible;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            using var pen = new Pen(ForeColor, 3);
            e.Graphics.DrawArc(pen, 3, 3, Width - 7, Height - 7, angle, 270);
        }
    }

    public class UIContextMenuStrip : ContextMenuStrip
    {
        public UIStyle Style { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
    }

    public class UISplitContainer : SplitContainer
    {
        public enum UICollapsePanel { None, Panel1, Panel2 }

        public Color ArrowColor { get; set; }
        public UICollapsePanel CollapsePanel { get; set; }
        public UIStyle Style { get; set; }
        public string TagString { get; set; }
        public Rectangle ZoomScaleRect { get; set; }
    }

    public class UITabControl : TabControl
    {
        public Color FillColor { get; set; }
        public object Frame { get; set; }
        public string MainPage { get; set; }
        public UIStyle Style { get; set; }
        public Color TabSelectedForeColor { get; set; }
        public Color TabSelectedHighColor { get; set; }
        public Rectangle ZoomScaleRect { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            var color = e.Index == SelectedIndex ? TabSelectedForeColor : ForeColor;
            // Only the tab's text is drawn, whereas the library paints the whole tab itself.
            // Windows Forms calls this override only when DrawMode is set to an owner-draw mode.
            TextRenderer.DrawText(e.Graphics, TabPages[e.Index].Text, Font, e.Bounds, color);
        }
    }
}
