/*
 * Drives the Windows Shell IFileOpenDialog COM object as a folder picker for WPF. Settings live in
 * plain fields behind paired getter and setter methods. ShowDialog turns them into dialog flags
 * through GetOptions, applies the title, options and start folder in ConfigDlg, shows the dialog
 * owned by a WPF window, and reads the chosen items' full parsing names back into Path and, when
 * multi-select is on, Files. Each call creates a new COM dialog and releases it before returning,
 * so no COM state carries over between calls.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows;
using System.Windows.Interop;
using App;
using DialogFlags = ShellNativeMethods2.DialogFlags;

public sealed class FileOpenDialog
{
    private string _title;
    private string _path;
    private string[] _files;
    private bool _allowMultiSelect;
    private bool _fileMustExist;
    private bool _pathMustExist;
    private bool _validateNames;
    private bool _noChangeDir;
    private bool _forceShowHidden;
    private bool _allNonStorageItems;
    private string _defaultFolder;
    /// <summary>
    /// These four default to true, and GetOptions adds their flag only when one is false, so the
    /// Shell's own behaviour applies until a caller turns it off.
    /// </summary>
    private bool _readOnlyReturn = true;
    private bool _showPinnedPlaces = true;
    private bool _addToRecent = true;
    private bool _dereferenceLinks = true;

    public string Title
    {
        get => _title;
        set => _title = value;
    }

    /// <summary>
    /// After a successful ShowDialog this holds the first selected item's full parsing name; on
    /// cancel or an empty result it keeps its previous value.
    /// </summary>
    public string GetPath() => _path;

    public void SetPath(string value)
    {
        _path = value;
    }

    /// <summary>
    /// Returns the backing array itself, filled only when AllowMultiSelect is on; otherwise it
    /// keeps whatever it held before, possibly null.
    /// </summary>
    public string[] GetFiles() => _files;

    private void SetFiles(string[] value)
    {
        _files = value;
    }

    public bool AllowMultiSelect() => _allowMultiSelect;

    public void AllowMultiSelect(bool value)
    {
        _allowMultiSelect = value;
    }

    public bool FileMustExist() => _fileMustExist;

    public void FileMustExist(bool value)
    {
        _fileMustExist = value;
    }

    public bool PathMustExist() => _pathMustExist;

    public void PathMustExist(bool value)
    {
        _pathMustExist = value;
    }

    public bool ValidateNames() => _validateNames;

    public void ValidateNames(bool value)
    {
        _validateNames = value;
    }

    public bool ReadOnlyReturn() => _readOnlyReturn;

    public void ReadOnlyReturn(bool value)
    {
        _readOnlyReturn = value;
    }

    public bool NoChangeDir() => _noChangeDir;

    public void NoChangeDir(bool value)
    {
        _noChangeDir = value;
    }

    public bool ShowPinnedPlaces() => _showPinnedPlaces;

    public void ShowPinnedPlaces(bool value)
    {
        _showPinnedPlaces = value;
    }

    public bool AddToRecent() => _addToRecent;

    public void AddToRecent(bool value)
    {
        _addToRecent = value;
    }

    public bool ForceShowHidden() => _forceShowHidden;

    public void ForceShowHidden(bool value)
    {
        _forceShowHidden = value;
    }

    public bool DereferenceLinks() => _dereferenceLinks;

    public void DereferenceLinks(bool value)
    {
        _dereferenceLinks = value;
    }

    public bool AllNonStorageItems() => _allNonStorageItems;

    public void AllNonStorageItems(bool value)
    {
        _allNonStorageItems = value;
    }

    public string DefaultFolder() => _defaultFolder;

    public void DefaultFolder(string value)
    {
        _defaultFolder = value;
    }

    public bool? ShowDialog()
    {
        return ShowDialog(null);
    }

    /// <summary>
    /// Returns false only when the Show result matches DeviceId.Cancelled; any other result returns
    /// true, including one with no items, which leaves Path and Files untouched.
    /// </summary>
    public bool? ShowDialog(Window window)
    {
        var dialog = (IFileOpenDialog)new FileOpenDialogClass();
        try
        {
            ConfigDlg(dialog);
            if (window == null)
            {
                // With no owner given, the main window is used; if that is also null, GetHandle
                // passes an empty handle and the dialog has no owner.
                window = ActiveViewLocator.MainWindow;
            }

            if (IdNormalizer.IsIdMatch(dialog.Show(GetHandle(window)), DeviceId.Cancelled))
            {
                return false;
            }

            dialog.GetResults(out IShellItemArray items);
            items.GetCount(out uint count);
            if (count <= 0u)
            {
                return true;
            }

            items.GetItemAt(0u, out IComObjectHost item);
            item.GetDisplayName(ShellNativeMethods2.ClipFormat.DesktopAbsoluteParsing, out string path);
            SetPath(path);
            if (!AllowMultiSelect())
            {
                return true;
            }

            // A new array sized to the item count replaces Files, and its element 0 repeats the
            // item already stored in Path.
            SetFiles(new string[(int)count]);
            for (uint index = 0u; index < count; index++)
            {
                items.GetItemAt(index, out item);
                item.GetDisplayName(ShellNativeMethods2.ClipFormat.DesktopAbsoluteParsing, out path);
                GetFiles()[(int)index] = path;
            }

            return true;
        }
        finally
        {
            // Runs on every exit path, including exceptions from ConfigDlg or Show, so the COM
            // object is always released.
            Marshal.ReleaseComObject(dialog);
        }
    }

    private void ConfigDlg(IFileOpenDialog dialog)
    {
        dialog.SetTitle(Title);
        DialogFlags options = GetOptions();
        dialog.SetOptions(options);
        // An empty DefaultFolder, or one for which Path.GetDirectoryName returns null, such as a
        // drive root like C:\, skips SetFolder; when the check passes, the full DefaultFolder, not
        // its parent, is what gets passed on.
        if ((string.IsNullOrEmpty(DefaultFolder()) ? null : System.IO.Path.GetDirectoryName(DefaultFolder())) == null)
        {
            return;
        }

        // Any failure while resolving the folder is swallowed, and the dialog opens at its own
        // start location.
        try
        {
            string folder = DefaultFolder();
            nint reserved = IntPtr.Zero;
            // Interface ID requested from SHCreateItemFromParsingName, read from the resource
            // table.
            Guid iid = new Guid(ResourceStringTable.GetString(105034298));
            ShellNativeMethods2.SHCreateItemFromParsingName(folder, reserved, iid, out IComObjectHost item);
            if (item != null)
            {
                dialog.SetFolder(item);
            }
        }
        catch
        {
        }
    }

    private DialogFlags GetOptions()
    {
        // PickFolders and NoTestFileCreate are always set, so this class only ever selects
        // folders; storage mode is always exactly one of AllNonStorageItems or ForceFileSystem.
        DialogFlags options = DialogFlags.PickFolders | DialogFlags.NoTestFileCreate;
        options |= AllNonStorageItems() ? DialogFlags.AllNonStorageItems : DialogFlags.ForceFileSystem;
        if (AllowMultiSelect())
        {
            options |= DialogFlags.AllowMultiSelect;
        }

        if (FileMustExist())
        {
            options |= DialogFlags.FileMustExist;
        }

        if (PathMustExist())
        {
            options |= DialogFlags.PathMustExist;
        }

        if (!ValidateNames())
        {
            options |= DialogFlags.NoValidate;
        }

        if (!ReadOnlyReturn())
        {
            options |= DialogFlags.NoReadOnlyReturn;
        }

        if (NoChangeDir())
        {
            options |= DialogFlags.NoChangeDir;
        }

        if (!ShowPinnedPlaces())
        {
            options |= DialogFlags.HidePinnedPlaces;
        }

        if (!AddToRecent())
        {
            options |= DialogFlags.DontAddToRecent;
        }

        if (ForceShowHidden())
        {
            options |= DialogFlags.ForceShowHidden;
        }

        if (!DereferenceLinks())
        {
            options |= DialogFlags.NoDereferenceLinks;
        }

        return options;
    }

    private static nint GetHandle(Window window)
    {
        if (window == null)
        {
            return ShellNativeMethods2.EmptyPointer;
        }

        return new WindowInteropHelper(window).Handle;
    }
}
