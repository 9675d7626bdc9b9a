/*
 * Publishes the given level to Steam Workshop, either as a new item or as an update to an item the
 * user already published. Opening the dialog pages through the user's published file IDs and then
 * checks their details one at a time, last first, until one's file name equals the level's
 * GuidFileName; that ID becomes the update target and enables the Update button. Either button
 * disables both buttons and calls UploadLevel, which writes the preview image and the serialized
 * level to remote storage and shares the level file. FileShared then publishes a new item or
 * builds and commits an update request. FilePublished, CommittedPublishedFileUpdate and Error each
 * finish the run and re-enable the buttons through ResetButtons.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace GatewaysEditor
{
	//
	// Dialog box used to publish a level to Steam Workshop.
	//
	internal partial class PublishDia : Form
	{
		/// <summary>
		/// The level being published; UploadLevel overwrites its title and description from the
		/// text boxes, and a new publish calls NewGuid on it first.
		/// </summary>
		Level level;
		public PublishDia(Level level)
		{
			this.InitializeComponent();
			
			this.level = level;
			this.TitleText.Text = level.Title;
			this.DescText.Text = level.Description;
			// Index 0 is "Public", so visibility defaults to public.
			this.VisibilityCombo.SelectedIndex = 0;
			
			this.eupfcb = new Steam.EnumerateUserPublishedFiles_Callback(
				this.EnumeratedUserPublishedFiles);
			this.gpfdcb = new Steam.GetPublishedFileDetails_Callback(
				this.GotPublishedFileDetails);
			this.fscb = new Steam.FileShare_Callback(
				this.FileShared);
			this.pwfcb = new Steam.PublishWorkshopFile_Callback(
				this.FilePublished);
			this.cpfucb = new Steam.CommitPublishedFileUpdate_Callback(
				this.CommittedPublishedFileUpdate);

			this.publishedfileids = new List<ulong>();
			this.enumeratestart = 0;
			
			// Requests the first page at offset 0; the results arrive in
			// EnumeratedUserPublishedFiles.
			Steam.C_SteamRemoteStorage_EnumerateUserPublishedFiles(0, this.eupfcb);
		}
		
		/// <summary>
		/// Collects IDs across all pages, then is consumed from the end like a stack while
		/// searching for this level's file.
		/// </summary>
		List<ulong> publishedfileids;
		int enumeratestart;
		unsafe private void EnumeratedUserPublishedFiles(
			uint result,
			ref Steam.FileList list)
		{
			// Any result other than 1 ends the search silently, which leaves Update disabled.
			if (result != 1)
			{
				return;
			}
			
			for (int i = 0; i < list.m_nResultsReturned; i++)
			{
				publishedfileids.Add(list.m_rgPublishedFileId[i]);
			}
			
			// The offset grows by a fixed 50 per page. For example, a total of 120 requests pages
			// at 0, 50 and 100, then stops because 150 is not below 120.
			this.enumeratestart += 50;
			if (this.enumeratestart < list.m_nTotalResultCount)
			{
				Steam.C_SteamRemoteStorage_EnumerateUserPublishedFiles(
					this.enumeratestart, this.eupfcb);
			}
			else
			{
				// With no IDs there is nothing to search; otherwise the progress bar's maximum is
				// the ID count and the last ID is checked first.
				if (this.publishedfileids.Count > 0)
				{
					this.UpdateProgress.Visible = true;
					this.UpdateProgress.Maximum = this.publishedfileids.Count;
					
					ulong fileid = this.publishedfileids[this.publishedfileids.Count - 1];
					Steam.C_SteamRemoteStorage_GetPublishedFileDetails(fileid, this.gpfdcb);
				}
			}
		}
		
		/// <summary>
		/// The published ID to update. It is null until a match is found or a new publish succeeds,
		/// and it decides whether ResetButtons enables Update.
		/// </summary>
		ulong? existingfile;
		unsafe private void GotPublishedFileDetails(
			uint result,
			ref Steam.FileInfo info)
		{
			// On a match the search stops and the current last ID is kept as the update target.
			if (info.m_pchFileName == this.level.GuidFileName)
			{
				this.existingfile = this.publishedfileids[this.publishedfileids.Count - 1];
				this.UpdateButton.Enabled = true;
				this.UpdateProgress.Visible = false;
				return;
			}

			// A non-matching ID is popped, and the bar shows how many were checked; a maximum of 5
			// with 3 left gives a value of 2.
			this.publishedfileids.RemoveAt(this.publishedfileids.Count - 1);
			this.UpdateProgress.Value = this.UpdateProgress.Maximum - this.publishedfileids.Count;
			if (this.publishedfileids.Count > 0)
			{
				ulong fileid = this.publishedfileids[this.publishedfileids.Count - 1];
				Steam.C_SteamRemoteStorage_GetPublishedFileDetails(fileid, this.gpfdcb);
			}
			else
			{
				this.UpdateProgress.Visible = false;
			}
		}
		
		private void PrevButton_Click(object sender, EventArgs e)
		{
			OpenFileDialog dialog = new OpenFileDialog();
			dialog.Filter = "JPEG (*.jpg,*.jpeg,*.jpe)|*.jpg;*.jpeg;*.jpe";
			if (dialog.ShowDialog() == DialogResult.OK)
			{
				this.PrevText.Text = dialog.FileName;
			}
		}
		
		private void PublishButton_Click(object sender, EventArgs e)
		{
			DialogResult result = MessageBox.Show(
				"Publish as a new unique level?",
				"Gateways Editor",
				MessageBoxButtons.OKCancel);
			if (result == DialogResult.Cancel)
			{
				return;
			}

			// Clearing existingfile keeps Update disabled after this run unless the publish
			// succeeds and FilePublished records the new ID.
			this.level.NewGuid();
			this.existingfile = null;
			// The buttons stay disabled until a completion callback or Error calls ResetButtons.
			this.PublishButton.Enabled = false;
			this.UpdateButton.Enabled = false;

			this.update = false;
			this.UploadLevel();
		}
		
		private void UpdateButton_Click(object sender, EventArgs e)
		{
			this.PublishButton.Enabled = false;
			this.UpdateButton.Enabled = false;

			this.update = true;
			this.UploadLevel();
		}
		
		/// <summary>
		/// Tells FileShared whether to commit an update to existingfile or publish a new item, and
		/// tells FilePublished whether to show the save reminder.
		/// </summary>
		bool update;
		/// <summary>
		/// Copies the text box values into the level, writes the preview and then the level to
		/// remote storage, and shares the level file; the run continues in FileShared. Any
		/// exception thrown here goes to Error, which re-enables the buttons.
		/// </summary>
		private void UploadLevel()
		{
			this.level.Title = this.TitleText.Text;
			this.level.Description = this.DescText.Text;
			
			MemoryStream ms = new MemoryStream();
			
			try
			{
				this.ProgressText.Text = "Uploading preview image...";
				
				FileStream f;
				try
				{
					// An empty or whitespace-only path falls back to defaulticon.jpg in the
					// application's base directory.
					if (this.PrevText.Text.Trim() != "")
					{
						f = new FileStream(this.PrevText.Text, FileMode.Open, FileAccess.Read);
					}
					else
					{
						f = new FileStream(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "defaulticon.jpg"), FileMode.Open, FileAccess.Read);
					}
				}
				catch (Exception)
				{
					// Any failure to open the image is replaced by one message, which Error shows.
					throw new Exception("Error loading preview image");
				}
				byte[] buffer = new byte[f.Length];
				f.Read(buffer, 0, buffer.Length);
				f.Close();
				// The preview is stored under the level's file name plus "-preview", the same name
				// FileShared passes when publishing or updating.
				if (!Steam.C_SteamRemoteStorage_FileWrite(
					this.level.GuidFileName + "-preview",
					buffer,
					buffer.Length))
				{
					throw new Exception("Preview image file write unsuccessful.");
				}

				this.ProgressText.Text = "Creating level file...";
				
				this.level.WriteSave(ms, true);

				this.ProgressText.Text = "Uploading...";

				// GetBuffer can return more bytes than were written, so only ms.Length bytes are
				// sent.
				int size = (int)ms.Length;
				if (!Steam.C_SteamRemoteStorage_FileWrite(
					this.level.GuidFileName,
					ms.GetBuffer(),
					size))
				{
					throw new Exception("Level file write unsuccessful.");
				}

				Steam.C_SteamRemoteStorage_FileShare(this.level.GuidFileName, this.fscb);
			}
			catch (Exception e)
			{
				this.Error(e.Message);
				return;
			}
			ms.Close();
		}
		
		/// <summary>
		/// Created once in the constructor and passed to every Steam call of the matching kind.
		/// </summary>
		private Steam.EnumerateUserPublishedFiles_Callback eupfcb;
		private Steam.GetPublishedFileDetails_Callback gpfdcb;
		private Steam.FileShare_Callback fscb;
		private Steam.PublishWorkshopFile_Callback pwfcb;
		private Steam.CommitPublishedFileUpdate_Callback cpfucb;
		
		private void FileShared(uint result, ulong filehandle)
		{
			// Only result 1 counts as success; any other code is shown to the user.
			if (result != 1)
			{
				this.Error("Upload unsuccessful (code " + result + ")");
				return;
			}
			
			this.ProgressText.Text = "Publishing...";

			// Private is the default, so "Hidden" or any other text keeps it; only the two exact
			// strings below change it.
			Steam.ERemoteStoragePublishedFileVisibility visibility =
				Steam.ERemoteStoragePublishedFileVisibility.k_ERemoteStoragePublishedFileVisibilityPrivate;
			if (this.VisibilityCombo.Text == "Public")
			{
				visibility = Steam.ERemoteStoragePublishedFileVisibility.k_ERemoteStoragePublishedFileVisibilityPublic;
			}
			if (this.VisibilityCombo.Text == "Friends-only")
			{
				visibility = Steam.ERemoteStoragePublishedFileVisibility.k_ERemoteStoragePublishedFileVisibilityFriendsOnly;
			}
			
			if (this.update)
			{
				try
				{
					// A handle equal to ulong.MaxValue counts as failure. Each setter that returns
					// false aborts with a message naming that field, so the commit is reached only
					// when all of them succeed.
					ulong updatehandle = Steam.C_SteamRemoteStorage_CreatePublishedFileUpdateRequest(this.existingfile.Value);
					if (updatehandle == ulong.MaxValue)
					{
						throw new Exception("Unable to create update request");
					}
					if (!Steam.C_SteamRemoteStorage_UpdatePublishedFileTitle(
						updatehandle, this.TitleText.Text))
					{
						throw new Exception("Unable to update title");
					}
					if (!Steam.C_SteamRemoteStorage_UpdatePublishedFileDescription(
						updatehandle, this.DescText.Text))
					{
						throw new Exception("Unable to update description");
					}
					if (!Steam.C_SteamRemoteStorage_UpdatePublishedFilePreviewFile(
						updatehandle, this.level.GuidFileName + "-preview"))
					{
						throw new Exception("Unable to update preview image");
					}
					if (!Steam.C_SteamRemoteStorage_UpdatePublishedFileFile(
						updatehandle, this.level.GuidFileName))
					{
						throw new Exception("Unable to update level");
					}
					if (!Steam.C_SteamRemoteStorage_UpdatePublishedFileVisibility(
						updatehandle, visibility))
					{
						throw new Exception("Unable to update visibility");
					}
					Steam.C_SteamRemoteStorage_CommitPublishedFileUpdate(
						updatehandle, this.cpfucb);
				}
				catch (Exception e)
				{
					this.Error(e.Message);
				}
			}
			else
			{
				// The result of a new publish arrives in FilePublished.
				Steam.C_SteamRemoteStorage_PublishWorkshopFile(
					this.level.GuidFileName,
					this.level.GuidFileName + "-preview",
					216290,
					this.TitleText.Text,
					this.DescText.Text,
					visibility,
					this.pwfcb);
			}
		}
		
		private void FilePublished(uint result, ulong publishedfileid)
		{
			if (result != 1)
			{
				this.Error("Publishing unsuccessful (code " + result + ")");
				return;
			}
			
			// Recording the new ID lets ResetButtons enable Update, so the same item can be
			// updated without searching again.
			this.existingfile = publishedfileid;
			
			this.ProgressText.Text = "Level Published!";
			this.ResetButtons();
			MessageBox.Show("Publishing successful!", "Gateways Editor");
			
			// The save reminder appears only after a new publish.
			if (!this.update)
			{
				MessageBox.Show(
					"It is recommended that you now save your level as\n" +
					"it contains information that will allow you to\n" +
					"update the Steam Workshop version in future.",
					"Gateways Editor");
			}
		}

		private void CommittedPublishedFileUpdate(uint result)
		{
			// Completes the update path; only result 1 counts as success.
			if (result != 1)
			{
				this.Error("Update unsuccessful (code " + result + ")");
				return;
			}

			this.ProgressText.Text = "Level Updated!";
			this.ResetButtons();
			MessageBox.Show("Updating successful!", "Gateways Editor");
		}
		
		/// <summary>
		/// Every failure in upload, sharing, publishing or updating ends here.
		/// </summary>
		private void Error(string message)
		{
			this.ProgressText.Text = "Failed!";
			this.ResetButtons();
			MessageBox.Show(
				"Publishing failed!\n\n" + message,
				"Gateways Editor");
		}
		
		private void ResetButtons()
		{
			this.PublishButton.Enabled = true;
			// Update is offered only once a target ID is known.
			this.UpdateButton.Enabled = this.existingfile != null;
		}
	}
}
