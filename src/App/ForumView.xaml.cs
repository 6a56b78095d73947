/*
 * The forum board of an organization (a game's board thread), backed by a ForumViewModel that
 * edits the Editor text box and moves the post list through ListUp and ListDown.
 */
using System.Windows.Controls;

namespace App
{
    public sealed partial class ForumView : UserControl
    {
        public ForumView(int organizationId, int characterId)
        {
            var viewModel = new ForumViewModel(organizationId, characterId) { View = this };
            DataContext = viewModel;
            InitializeComponent();
        }

        /// <summary>Selects and shows the post above the selected one.</summary>
        public void ListUp()
        {
            if (PostList.SelectedIndex > 0)
                PostList.SelectedIndex--;
            else if (PostList.Items.Count > 0)
                PostList.SelectedIndex = 0;
            if (PostList.SelectedItem != null)
                PostList.ScrollIntoView(PostList.SelectedItem);
        }

        /// <summary>Selects and shows the post below the selected one.</summary>
        public void ListDown()
        {
            if (PostList.SelectedIndex < PostList.Items.Count - 1)
                PostList.SelectedIndex++;
            if (PostList.SelectedItem != null)
                PostList.ScrollIntoView(PostList.SelectedItem);
        }
    }
}
