/*
 * A button that opens its assigned context menu, placed against itself, on every click; with no
 * menu it acts as a plain button.
 */
using System.Windows.Controls;

public sealed class ContextMenuButton : Button {
	private ContextMenu _contextMenu;

	public ContextMenu GetContextMenu() {
		return _contextMenu;
	}

	public void SetContextMenu(ContextMenu contextMenu) {
		_contextMenu = contextMenu;
	}

	protected override void OnClick() {
		base.OnClick();
		if (GetContextMenu() != null) {
			GetContextMenu().PlacementTarget = this;
			GetContextMenu().IsOpen = true;
		}
	}
}
