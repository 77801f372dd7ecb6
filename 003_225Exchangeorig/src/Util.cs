/*
 * Maps the program's Choice and IconType values onto WinForms buttons and icons, then shows a
 * message box titled as company, a dash, then title. It returns the button the user pressed, for
 * example DialogResult.Yes or No for Choice.YesNo.
 */
namespace PrinoVex.Gadgets
{
    using System.Windows.Forms;

    public enum Choice
    {
        OK,
        YesNo
    }

    public enum IconType
    {
        Warning,
        Stop,
        Information,
        Error
    }

    /// <summary>
    /// The program's message box.
    /// </summary>
    public static class Util
    {
        public static DialogResult ShowAlert(string p_strCompany, string p_strTitle, string p_strMessage, Choice p_choice, IconType p_iconType)
        {
            MessageBoxButtons buttons = p_choice == Choice.YesNo ? MessageBoxButtons.YesNo : MessageBoxButtons.OK;
            MessageBoxIcon icon;
            switch (p_iconType)
            {
                case IconType.Warning: icon = MessageBoxIcon.Warning; break;
                case IconType.Stop: icon = MessageBoxIcon.Stop; break;
                case IconType.Error: icon = MessageBoxIcon.Error; break;
                // Information, and any value outside the four defined ones, both get the
                // information icon.
                default: icon = MessageBoxIcon.Information; break;
            }
            return MessageBox.Show(p_strMessage, p_strCompany + " - " + p_strTitle, buttons, icon);
        }
    }
}
