using System.IO;
using System.Windows.Forms;

namespace OpenSaveWinForm
{
	/// <summary>
	/// The Windows file dialogs for a coding-board layout. Each returns what IOManager reads: [0] the
	/// file name, or null when the user cancels; [1] the full path; for a save, [3] null when the file
	/// does not exist yet.
	/// </summary>
	public class FileProcess
	{
		private const string FILTER = "Coding board layout (*.txt)|*.txt|All files (*.*)|*.*";

		public string[] SaveFileProcess()
		{
			string[] strFileInfo = new string[4];

			SaveFileDialog sfd = new SaveFileDialog();
			sfd.Title = "Save Coding Board";
			sfd.Filter = FILTER;
			sfd.DefaultExt = "txt";
			if (sfd.ShowDialog() != DialogResult.OK)
			{
				return strFileInfo;
			}
			strFileInfo[0] = Path.GetFileName(sfd.FileName);
			strFileInfo[1] = sfd.FileName;
			// The dialog has already asked before an existing file is overwritten.
			strFileInfo[3] = File.Exists(sfd.FileName) ? sfd.FileName : null;
			return strFileInfo;
		}

		public string[] OpenFileProcess()
		{
			string[] strFileInfo = new string[4];

			OpenFileDialog ofd = new OpenFileDialog();
			ofd.Title = "Load Coding Board";
			ofd.Filter = FILTER;
			if (ofd.ShowDialog() != DialogResult.OK)
			{
				return strFileInfo;
			}
			strFileInfo[0] = Path.GetFileName(ofd.FileName);
			strFileInfo[1] = ofd.FileName;
			return strFileInfo;
		}
	}
}
