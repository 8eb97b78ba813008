/*
 * Lays out the profile and server dialogs in code. Each field takes one 27-pixel row, and the OK
 * and Cancel buttons take the row after the last field, which also sets the form's height.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace WebPrintClient
{
    /// <summary>
    /// The rows of the dialogs, and their OK and Cancel under a fixed frame.
    /// </summary>
    internal static class DialogLayout
    {
        /// <summary>
        /// Row n puts the label at y = 15 + 27n and the field at x = 110, y = 12 + 27n, so row 2
        /// sits at y = 66. A CheckBox shows its own caption, so it gets no separate label.
        /// </summary>
        public static void AddField(Form form, string name, Control field, string text, int row)
        {
            field.Name = name;
            if (field is CheckBox)
                field.Text = text;
            else
                form.Controls.Add(new Label { Text = text, Location = new Point(12, 15 + row * 27), AutoSize = true });
            field.Location = new Point(110, 12 + row * 27);
            field.Size = new Size(200, 20);
            form.Controls.Add(field);
        }

        public static void AddButtons(Form form, int row)
        {
            Button ok = new Button { Name = "btnOK", Text = "OK", DialogResult = DialogResult.OK, Location = new Point(154, 12 + row * 27), Size = new Size(75, 23) };
            Button cancel = new Button { Name = "btnCancel", Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(235, 12 + row * 27), Size = new Size(75, 23) };
            form.Controls.Add(ok);
            form.Controls.Add(cancel);
            // Enter and Esc press OK and Cancel, and their DialogResult ends a ShowDialog.
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            // 47 + 27 × row leaves 12 pixels under the 23-pixel buttons. For row 8 the buttons sit
            // at y = 228 and the client height is 263.
            form.ClientSize = new Size(324, 47 + row * 27);
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.ShowInTaskbar = false;
            form.StartPosition = FormStartPosition.CenterParent;
        }
    }
}
