namespace ACR.PRIVONO.Graph
{
	using System;
	using System.Globalization;
	using System.Resources;
	using System.Reflection;
	using System.Windows.Forms;

	/// <summary>
	/// Edits the text of a graph comment, new or existing, shown next to the point clicked. OK
	/// writes the text back to the comment info; an empty text on an existing comment deletes it.
	/// </summary>
	public class CommentsForm : Form
	{
		private TextBox txtComment = new TextBox();
		private Button btnOK = new Button();
		private Button btnCancel = new Button();
		private GraphForm.CCommentInfoClass myCommentInfo;
		private int myX, myY, myOwnerWidth;
		private string myPosition;
		CultureInfo MyCI = System.Threading.Thread.CurrentThread.CurrentCulture;
		ResourceManager MyResource = new ResourceManager("ACR.PRIVONO.Graph.LocString", Assembly.GetExecutingAssembly());

		public CommentsForm(ref GraphForm.CCommentInfoClass CommentInfo, int X, int Y, int OwnerWidth)
		{
			myCommentInfo = CommentInfo;
			myX = X;
			myY = Y;
			myOwnerWidth = OwnerWidth;
			Text = MyResource.GetString(CommentInfo.myAddingComment ? "CommentAdd" : "CommentEdit", MyCI);
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ShowInTaskbar = false;
			StartPosition = FormStartPosition.Manual;
			ClientSize = new System.Drawing.Size(300, 115);
			txtComment.Multiline = true;
			txtComment.SetBounds(10, 10, 280, 60);
			// A stored "|H3.00|192.88|Valve opened" keeps its position; only the text after the last '|' is edited.
			myPosition = CommentInfo.myCommentText.Substring(0, CommentInfo.myCommentText.LastIndexOf('|') + 1);
			txtComment.Text = CommentInfo.myCommentText.Substring(myPosition.Length);
			btnOK.Text = MyResource.GetString("btnOK", MyCI);
			btnCancel.Text = MyResource.GetString("btnCancel", MyCI);
			btnOK.SetBounds(130, 80, 75, 25);
			btnCancel.SetBounds(215, 80, 75, 25);
			btnCancel.DialogResult = DialogResult.Cancel;
			btnOK.Click += new EventHandler(btnOK_Click);
			Controls.Add(txtComment);
			Controls.Add(btnOK);
			Controls.Add(btnCancel);
			CancelButton = btnCancel;
		}

		protected override void OnLoad(EventArgs e)
		{
			// Placed at the point clicked, kept inside the width of the graph window.
			if (Owner != null)
			{
				Left = Owner.Left + Math.Max(0, Math.Min(myX, myOwnerWidth - Width));
				Top = Owner.Top + myY;
			}
			base.OnLoad(e);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			string text = txtComment.Text.Trim();
			myCommentInfo.myCommentText = text.Length > 0 ? myPosition + text : text;
			DialogResult = DialogResult.OK;
		}
	}
}
