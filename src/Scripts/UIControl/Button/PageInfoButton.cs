/// <summary>
/// Event button showing a page counter such as 2/5; hiding it also hides the arrow icon and the
/// page text.
/// </summary>
public class PageInfoButton : EventButton
{
	public PackedSprite stateIcon;

	public SpriteText pageText;

	public void HideArrow(bool hideState)
	{
		stateIcon.Hide(hideState);
	}

	public override void Hide(bool hideState)
	{
		base.Hide(hideState);
		stateIcon.Hide(hideState);
		pageText.Hide(hideState);
	}

	public void SetPageText(int curPage, int totalPage)
	{
		pageText.Text = curPage + "/" + totalPage;
	}
}
