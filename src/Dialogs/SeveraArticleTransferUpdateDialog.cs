/*
 * Asks the user what to do with an article that already exists in Visma Administration under
 * another name: update it with data from Visma Severa, skip it, or cancel. The two choices are
 * shown as command links, so the text before the line break in each button becomes its title and
 * the rest its explanation. A checkbox to apply the choice to all conflicts is added only when a
 * positive duplicate count is passed.
 */
using System.Windows.Forms;
using CustomControls.TaskDialog;

namespace DorvoTix.Dialogs
{
    internal class SeveraArticleTransferUpdateDialog : TaskDialog
    {
        #region Dialog response

        /// <summary>
        /// Values are the button ids the dialog returns; Cancel returns 2.
        /// </summary>
        public enum DialogResponse
        {
            Update = 1,
            Skip = 5
        }

        #endregion

        #region member variables

        private string _ArticleName = null;
        private string _AdminName = null;
        private int _DuplicateAmount = 0;

        #endregion

        public SeveraArticleTransferUpdateDialog(string articleName, string adminName, int duplicateAmount)
        {
            _AdminName = adminName;
            _ArticleName = articleName;
            _DuplicateAmount = duplicateAmount;

            WindowTitle = "Överför artiklar";
            MainInstruction = $"Artikeln {_ArticleName} finns redan i Visma Administration med namnet {_AdminName}.";

            Buttons = new[]
            {
                new TaskDialogButton((int)DialogResponse.Update,
                    "Uppdatera\nUppdatera den befintliga artikeln i Visma Administration med nya uppgifter från Visma Severa."),
                new TaskDialogButton((int)DialogResponse.Skip,
                    "Exludera\nFör inte över denna artikel. Den befintliga artikeln i Visma Administration förblir oförändrad.")
            };

            UseCommandLinks = true;
            CommonButtons = TaskDialogCommonButtons.Cancel;

            // E.g. duplicateAmount 4 shows the checkbox for all 4 conflicts, while 0 or a negative
            // count leaves it out.
            if (_DuplicateAmount > 0)
            {
                VerificationText = $"Gör detta för all {_DuplicateAmount} konflikter";
            }
        }
    }
}
