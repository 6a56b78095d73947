/*
 * Holds one attachment's file name, key, bytes and visibility, serialized under the names in the
 * JSON attributes, and exposes two commands over the bytes. SaveCommand writes Content to a path
 * the user picks in a save dialog. OpenCommand copies Content to a uniquely named temporary file,
 * opens it through the shell, waits for that process to exit and then deletes the file. Both
 * commands show an error box and stop when Content is null or empty.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Text.Json.Serialization;
using System.Windows;
using Microsoft.Win32;
using App;

public sealed class AttachmentViewModel
{
	private bool isVisible;

	private string fileName;

	private string key;

	private byte[] content;

	/// <summary>
	/// A new command object is built on every read of this property, and likewise for OpenCommand.
	/// </summary>
	public RelayCommand SaveCommand => new RelayCommand(SaveFile, null);

	public RelayCommand OpenCommand => new RelayCommand(OpenFile, null);

	[JsonPropertyName(";;,,,...;.;..;,;.;,,.;..,,;,.;")]
	public bool IsVisible
	{
		get
		{
			return isVisible;
		}
		set
		{
			isVisible = value;
		}
	}

	[JsonPropertyName("..,;,,.;,;;;;;;.;,;.,,;..;..,;")]
	public string FileName
	{
		get
		{
			return fileName;
		}
		set
		{
			fileName = value;
		}
	}

	[JsonPropertyName(";;;;.;;;;;..,;,,,,;,...,,,.;..")]
	public string Key
	{
		get
		{
			return key;
		}
		set
		{
			key = value;
		}
	}

	[JsonPropertyName(",;;,.,;,;;;,;;.,,;....;;,,;,;.")]
	public byte[] Content
	{
		get
		{
			return content;
		}
		set
		{
			content = value;
		}
	}

	public bool OpenVisible
	{
		get
		{
			// True when FileName ends, ignoring case, with either of two suffixes taken from the
			// resource table.
			if (FileName.EndsWith(ResourceStringTable.GetString(105024626), StringComparison.OrdinalIgnoreCase))
			{
				return true;
			}
			return FileName.EndsWith(ResourceStringTable.GetString(104917002), StringComparison.OrdinalIgnoreCase);
		}
	}

	private void SaveFile(object parameter)
	{
		if (Content == null || Content.Length == 0)
		{
			MessageBox.Show(ResourceStringTable.GetString(104917341) + FileName + ResourceStringTable.GetString(104917138), ResourceStringTable.GetString(105087044), MessageBoxButton.OK, MessageBoxImage.Error);
			return;
		}
		SaveFileDialog saveFileDialog = new SaveFileDialog();
		saveFileDialog.FileName = FileName;
		SaveFileDialog saveFileDialog2 = saveFileDialog;
		bool? flag = saveFileDialog2.ShowDialog();
		// Only a true result writes; false or null means the dialog was dismissed.
		if (!flag.GetValueOrDefault() || !flag.HasValue)
		{
			return;
		}
		try
		{
			File.WriteAllBytes(saveFileDialog2.FileName, Content);
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message, ResourceStringTable.GetString(105087044), MessageBoxButton.OK, MessageBoxImage.Error);
		}
	}

	private async void OpenFile(object parameter)
	{
		if (Content == null || Content.Length == 0)
		{
			MessageBox.Show(ResourceStringTable.GetString(104917341) + FileName + ResourceStringTable.GetString(104917138), ResourceStringTable.GetString(105087044), MessageBoxButton.OK, MessageBoxImage.Error);
			return;
		}
		// Names ending with this suffix need the user's explicit Yes; any other answer, or none,
		// leaves skip true and the method returns.
		bool skip = FileName.EndsWith(ResourceStringTable.GetString(104993718), StringComparison.OrdinalIgnoreCase);
		if (skip)
		{
			DialogChoice? choice = await ConverterLoaders.TryGetValueAsync(ResourceStringTable.GetString(104917152), DialogChoice.Cancel | DialogChoice.Yes, null);
			skip = choice != DialogChoice.Yes;
		}
		if (skip)
		{
			return;
		}
		try
		{
			// The random prefix keeps repeated opens from colliding, and GetFileName drops any
			// directory part of FileName, so the copy stays in the temp folder.
			string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ResourceStringTable.GetString(105024618) + Path.GetFileName(FileName));
			File.WriteAllBytes(path, Content);
			Process process = Process.Start(new ProcessStartInfo(path)
			{
				UseShellExecute = true
			});
			// Waiting on a pool thread keeps the UI responsive, and the temp file is deleted only
			// after the launched process exits.
			await Task.Run(() => process.WaitForExit());
			File.Delete(path);
		}
		catch (Exception ex)
		{
			MessageBox.Show(ex.Message, ResourceStringTable.GetString(105087044), MessageBoxButton.OK, MessageBoxImage.Error);
		}
	}
}
