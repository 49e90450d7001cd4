// Stand-in for the CustomControls.TaskDialog library, which wraps the Windows task dialog and
// cannot be had here. It builds a plain Windows Forms dialog with only the members the screens use.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CustomControls.TaskDialog
{
    /// <summary>
    /// Common buttons added after the dialog's own; only Cancel is used.
    /// </summary>
    [Flags]
    public enum TaskDialogCommonButtons
    {
        None = 0,
        Cancel = 8
    }

    /// <summary>
    /// Ids the dialog returns for its common buttons; ID_CANCEL equals DialogResult.Cancel.
    /// </summary>
    public enum TaskDialogButtonIds
    {
        ID_CANCEL = 2
    }

    /// <summary>
    /// A button of the dialog; with command links the text is "heading\ndescription".
    /// </summary>
    public class TaskDialogButton
    {
        public TaskDialogButton(int buttonId, string text)
        {
            ButtonId = buttonId;
            Text = text;
        }

        public int ButtonId { get; set; }

        public string Text { get; set; }
    }

    /// <summary>
    /// Asks the user to choose one of its buttons, shown as a modal dialog.
    /// </summary>
    public class TaskDialog
    {
        private const int DialogWidth = 480;
        private const int Margin = 12;

        public string WindowTitle { get; set; }

        public string MainInstruction { get; set; }

        public bool UseCommandLinks { get; set; }

        public TaskDialogButton[] Buttons { get; set; }

        public TaskDialogCommonButtons CommonButtons { get; set; }

        public string VerificationText { get; set; }

        /// <summary>
        /// Shows the dialog modally and returns the chosen button's id; Cancel and closing the
        /// window give ID_CANCEL. The flag tells whether the box was ticked.
        /// </summary>
        public int Show(IWin32Window owner, ref bool verificationFlagChecked)
        {
            int result = (int)TaskDialogButtonIds.ID_CANCEL;
            int innerWidth = DialogWidth - 2 * Margin;

            using (var form = new Form())
            {
                form.Text = WindowTitle ?? "";
                form.FormBorderStyle = FormBorderStyle.FixedDialog;
                form.MaximizeBox = false;
                form.MinimizeBox = false;
                form.ShowInTaskbar = false;

                var labelInstruction = new Label();
                labelInstruction.Name = "labelMainInstruction";
                labelInstruction.Text = MainInstruction ?? "";
                labelInstruction.Font = new Font(form.Font.FontFamily, form.Font.Size + 2, FontStyle.Bold);
                labelInstruction.Location = new Point(Margin, Margin);
                labelInstruction.Size = new Size(innerWidth, MeasureHeight(labelInstruction.Text, labelInstruction.Font, innerWidth));
                form.Controls.Add(labelInstruction);
                int top = labelInstruction.Bottom + Margin;

                foreach (TaskDialogButton dialogButton in Buttons ?? new TaskDialogButton[0])
                {
                    var button = new Button();
                    button.Name = "button" + dialogButton.ButtonId;
                    button.Text = dialogButton.Text ?? "";
                    button.TextAlign = UseCommandLinks ? ContentAlignment.MiddleLeft : ContentAlignment.MiddleCenter;
                    button.Location = new Point(Margin, top);
                    button.Size = new Size(innerWidth, MeasureHeight(button.Text, form.Font, innerWidth - 16) + 16);
                    int buttonId = dialogButton.ButtonId;
                    button.Click += (sender, e) =>
                    {
                        result = buttonId;
                        form.DialogResult = DialogResult.OK;
                    };
                    form.Controls.Add(button);
                    top = button.Bottom + 6;
                }

                CheckBox checkBoxVerification = null;
                if (!string.IsNullOrEmpty(VerificationText))
                {
                    checkBoxVerification = new CheckBox();
                    checkBoxVerification.Name = "checkBoxVerification";
                    checkBoxVerification.Text = VerificationText;
                    checkBoxVerification.Checked = verificationFlagChecked;
                    checkBoxVerification.Location = new Point(Margin, top + 6);
                    checkBoxVerification.Size = new Size(innerWidth, MeasureHeight(VerificationText, form.Font, innerWidth - 24) + 8);
                    form.Controls.Add(checkBoxVerification);
                    top = checkBoxVerification.Bottom;
                }

                if ((CommonButtons & TaskDialogCommonButtons.Cancel) != 0)
                {
                    var buttonCancel = new Button();
                    buttonCancel.Name = "buttonCancel";
                    buttonCancel.Text = "Avbryt";
                    buttonCancel.DialogResult = DialogResult.Cancel;
                    buttonCancel.Size = new Size(88, 26);
                    buttonCancel.Location = new Point(DialogWidth - Margin - buttonCancel.Width, top + Margin);
                    form.CancelButton = buttonCancel;
                    form.Controls.Add(buttonCancel);
                    top = buttonCancel.Bottom;
                }

                form.ClientSize = new Size(DialogWidth, top + Margin);

                Form ownerForm = owner as Form ?? (owner as Control)?.FindForm();
                form.StartPosition = ownerForm != null ? FormStartPosition.CenterParent : FormStartPosition.CenterScreen;
                form.ShowDialog(ownerForm);

                verificationFlagChecked = checkBoxVerification != null && checkBoxVerification.Checked;
            }

            return result;
        }

        private static int MeasureHeight(string text, Font font, int width)
        {
            return TextRenderer.MeasureText(text, font, new Size(width, 0), TextFormatFlags.WordBreak).Height;
        }
    }
}
