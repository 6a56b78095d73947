/*
 * View model for an organization's discussion board that loads posts from ProfileAPI into
 * ForumPosts and shows them through a filtered collection view driven by SearchText. Commands
 * toggle a compose mode (IsCreatingPost) and edit the attached ForumView's Editor text box by
 * inserting tags or a quote. They also preview the draft as HTML and submit NewMessage. A
 * successful submit refetches the list. The View field must be assigned before any editor or list
 * command runs, because those methods use it without a null check.
 */
using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using App;

public sealed class ForumViewModel : ViewModelBase
{
    /// <summary>
    /// Set from outside after construction; CreateNewPost, QuotePost, the formatting methods and
    /// the list moves all dereference it directly.
    /// </summary>
    internal ForumView View;
    private readonly int _organizationID;
    private readonly int _characterID;
    private readonly CollectionViewSource _forumPostsViewSource = new();
    private string? _searchText;
    private bool _failedToFetch;
    private bool _isCreatingPost;
    private bool _isSubmittingPost;
    private string? _newMessage;
    private string? _previewPost;
    
    private readonly ItemCollection4<Annotation> _forumPosts = new();

    /// <summary>
    /// The source is attached and the filter hooked before FetchPosts starts, so the filter is
    /// already in place when posts arrive.
    /// </summary>
    public ForumViewModel(int organizationID, int characterID)
    {
        _organizationID = organizationID;
        _characterID = characterID;
        _forumPostsViewSource.Source = ForumPosts;
        ForumPostsViewSource.Filter += FilterForumPosts;
        FetchPosts();
    }

    public ItemCollection4<Annotation> ForumPosts => _forumPosts;
    private CollectionViewSource ForumPostsViewSource => _forumPostsViewSource;
    public ICollectionView ForumPostsView => ForumPostsViewSource.View;
    /// <summary>
    /// Accepts every post when SearchText is null or empty; otherwise it does a case-insensitive
    /// substring test on Comment, so "dragon" matches a post containing "Dragon".
    /// </summary>
    private void FilterForumPosts(object sender, FilterEventArgs e)
    {
        var post = (Annotation)e.Item;
        e.Accepted = string.IsNullOrEmpty(SearchText) || post.Comment.Contains(SearchText, StringComparison.OrdinalIgnoreCase);
    }

    public string? SearchText
    {
        get => _searchText;
        set
        {
            if (value == _searchText) return;
            _searchText = value;
            // Re-runs FilterForumPosts over every post so the list reflects the new text before
            // listeners are notified.
            ForumPostsView.Refresh();
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Starts true so the board reads as loading before the first FetchPosts call completes.
    /// </summary>
    private bool _fetchingPosts = true;
    public bool FetchingPosts
    {
        get => _fetchingPosts;
        set
        {
            if (value == _fetchingPosts) return;
            _fetchingPosts = value;
            OnPropertyChanged();
        }
    }

    public bool FailedToFetch
    {
        get => _failedToFetch;
        set
        {
            if (value == _failedToFetch) return;
            _failedToFetch = value;
            OnPropertyChanged();
        }
    }

    public bool IsCreatingPost
    {
        get => _isCreatingPost;
        set
        {
            if (value == _isCreatingPost) return;
            _isCreatingPost = value;
            OnPropertyChanged();
        }
    }

    public bool IsSubmittingPost
    {
        get => _isSubmittingPost;
        set
        {
            if (value == _isSubmittingPost) return;
            _isSubmittingPost = value;
            OnPropertyChanged();
        }
    }

    public string? NewMessage
    {
        get => _newMessage;
        set
        {
            if (value == _newMessage) return;
            _newMessage = value;
            OnPropertyChanged();
        }
    }

    public string? PreviewPost
    {
        get => _previewPost;
        set
        {
            if (value == _previewPost) return;
            _previewPost = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Each read of these command properties builds a new RelayCommand instance.
    /// </summary>
    public RelayCommand OpenInBrowserCommand => new(_ => OpenInBrowser());
    public RelayCommand CreateNewPostCommand => new(_ => CreateNewPost());
    /// <summary>
    /// The can-execute test reads IsSubmittingPost, which SubmitNewPost sets for the whole request.
    /// </summary>
    public RelayCommand SubmitNewPostCommand => new(_ => SubmitNewPost(), _ => !IsSubmittingPost );
    
    private async void SubmitNewPost()
    {
        IsSubmittingPost = true; //to prevent abuse
        await Task.Delay(100);
        // NewMessage is assumed non-null here; the same assumption is made by ShowPreview.
        var status = await ProfileAPI.Organization.AddForumPost(_organizationID, NewMessage!);
        switch (status)
        {
            case HttpStatusCode.Forbidden:
                ConverterLoaders.TryGetValueAsync("You are not qualifed to post in this forum.", DialogChoice.Ok, null);
                break;
            case HttpStatusCode.InternalServerError:
                ConverterLoaders.TryGetValueAsync("An unidentified error occured server-side. Please try again later.", DialogChoice.Ok, null);
                break;
            case HttpStatusCode.BadRequest:
                ConverterLoaders.TryGetValueAsync("Pronouns must be included in your post. Set your pronouns from the Collective RPG Website.", DialogChoice.Ok, null);
                break;
            // Only success leaves compose mode and reloads the list from the server; every other
            // status keeps the draft in NewMessage.
            case HttpStatusCode.OK:
                ErrorReporter.Notify("Post created!", string.Empty);
                IsCreatingPost = false;
                FetchPosts();
                break;
            default:
                // The enum name is interpolated, so a 404 reply appears as "(NotFound)".
                ConverterLoaders.TryGetValueAsync($"An unknown error occured ({status}) \n please try again later.", DialogChoice.Ok, null);
                break;
        }
        // Reached after every branch, so the submit command becomes usable again whatever the
        // status was.
        IsSubmittingPost = false;
    }
    
    private void OpenInBrowser()
    {
        try
        {
            #pragma warning disable CA1416 // Validate platform compatibility
            // UseShellExecute lets the operating system open the address with its default handler.
            // The query carries both the organization and character IDs.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo($"https://rpg.example/organizations/view?id={_organizationID}&character={_characterID}") { UseShellExecute = true });
            #pragma warning restore CA1416 // Validate platform compatibility
        }
        catch (Exception e)
        {
            // Any failure to launch is only logged with the exception message, not shown as a
            // dialog.
            ErrorReporter.LogError(e.Message, string.Empty);
        }
    }
    
    private void CreateNewPost()
    {
        IsCreatingPost = true;
        // Moves keyboard focus to the editor so the user can type immediately after entering
        // compose mode.
        View.Editor.Focus();
    }

    #region Messages
    
    private async void FetchPosts()
    {
        const bool localValue = true;
        FetchingPosts = localValue;

        var posts = await ProfileAPI.Organization.ForumPosts(_organizationID, _characterID);
        // A null or empty result counts as a failure and leaves ForumPosts untouched, so
        // previously loaded posts stay listed.
        if (posts is null || posts.Count == 0)
        {
            FailedToFetch = true;
            FetchingPosts = false;
        }
        else
        {
            // Clearing before AddRange replaces the list instead of appending duplicates after a
            // post is submitted.
            if(ForumPosts.Count > 0) ForumPosts.Clear();
            ForumPosts.AddRange(posts);
            FailedToFetch = false;
            FetchingPosts = false;
        }
    }
    private void CancelNewPost() => IsCreatingPost = false;
    private void MoveListUp() => View.ListUp();
    private void MoveListDown() => View.ListDown();
    /// <summary>
    /// Renders the tagged draft through RichTextFormatter.ToHtml into PreviewPost; the editor text
    /// is not changed.
    /// </summary>
    private void ShowPreview() => PreviewPost = RichTextFormatter.ToHtml(NewMessage!);
    
    public RelayCommand CancelNewPostCommand => new(_ => CancelNewPost());
    public RelayCommand MoveListUpCommand => new(_ => MoveListUp());
    public RelayCommand MoveListDownCommand => new(_ => MoveListDown());
    public RelayCommand PreviewPostCommand => new(_ => ShowPreview());

    public RelayCommand2<Annotation> QuotePostCommand => new(QuotePost);
    /// <summary>
    /// Replaces the whole draft, discarding anything already typed, with an answer header naming
    /// the quoted post's Alias and its Comment in quote tags.
    /// </summary>
    private void QuotePost(Annotation alias)
    {
        IsCreatingPost = true;
        NewMessage = $"[answer]@{alias.Alias} wrote[/answer]\n[quote]{alias.Comment}[/quote]\n";
        // Setting the selection start to the text length with zero length puts the caret after the
        // quote, so typing continues below it.
        View.Editor.SelectionStart = View.Editor.Text.Length;
        View.Editor.SelectionLength = 0;
        View.Editor.Focus();
    }

    public RelayCommand FormattingBoldCommand => new(_ => FormattingBold());
    private void FormattingBold()
    {
        // With nothing selected the text box inserts an empty pair such as "[b][/b]" at the caret.
        // Otherwise the selection is wrapped, so "hi" becomes "[b]hi[/b]".
        View.Editor.SelectedText = $"[b]{View.Editor.SelectedText}[/b]";
        View.Editor.Focus();
    }
    public RelayCommand FormattingItalicCommand => new(_ => FormattingItalic());
    private void FormattingItalic()
    {
        // Same wrapping as bold but with the i tag; focus returns to the editor after the button
        // click.
        View.Editor.SelectedText = $"[i]{View.Editor.SelectedText}[/i]";
        View.Editor.Focus();
    }
    public RelayCommand FormattingUnderlineCommand => new(_ => FormattingUnderline());
    private void FormattingUnderline()
    {
        View.Editor.SelectedText = $"[u]{View.Editor.SelectedText}[/u]";
        View.Editor.Focus();
    }
    public RelayCommand FormattingLinkCommand => new(_ => FormattingLink());
    private void FormattingLink()
    {
        // Only wraps the selected text in url tags; it does not check that the selection is an
        // address.
        View.Editor.SelectedText = $"[url]{View.Editor.SelectedText}[/url]";
        View.Editor.Focus();
    }
    public RelayCommand FormattingStrikeoutCommand => new(_ => FormattingStrikeout());
    private void FormattingStrikeout()
    {
        View.Editor.SelectedText = $"[s]{View.Editor.SelectedText}[/s]";
        View.Editor.Focus();
    }
    
    #endregion
}
