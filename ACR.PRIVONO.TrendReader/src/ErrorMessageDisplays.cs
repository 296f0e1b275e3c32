/*
 * Shows an exception to the user as a modal message box captioned "TrendReader Error!" plus the
 * given caption. The exception overload fills the message, target site and stack trace into
 * template lines and then calls the string overload. Where a part is null, its {0} placeholder is
 * left in the text. Failures while showing the box are swallowed.
 */
using System;
using System.Windows.Forms;
namespace ACR.PRIVONO.TrendReader;

internal class ErrorMessageDisplays
{
	public static void ShowError(Exception argExcpt, string exCaption)
	{
		try
		{
			string text = "Exception Message: {0}";
			string text2 = "A System Exception has occured on the {0} module.";
			string text3 = "Stack Call: {0}";
			if (argExcpt.Message != null)
			{
				text = string.Format(text, argExcpt.Message);
			}
			if (argExcpt.TargetSite != null)
			{
				text2 = string.Format(text2, argExcpt.TargetSite);
			}
			if (argExcpt.StackTrace != null)
			{
				text3 = string.Format(text3, argExcpt.StackTrace);
			}
			ShowError(exCaption, text, text2, text3);
		}
		catch (Exception ex)
		{
		}
	}

	public static void ShowError(string exCaption, string exMessage, string exTarget, string exStack)
	{
		try
		{
			// Resets the cursor so that a wait cursor does not stay over the dialog.
			Cursor.Current = Cursors.Default;
			string caption = "TrendReader Error! " + exCaption;
			string text = exMessage + '\n' + '\n' + exTarget + '\n' + '\n' + exStack + '\n';
			MessageBox.Show(null, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
		}
		catch (Exception ex)
		{
		}
	}
}
