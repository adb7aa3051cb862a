/*
 * Scrolls in proportion to the page: page 2 of 5 scrolls to 2/4 = 0.5. A menu with one page skips
 * the scroll, which avoids dividing by zero.
 */
using UnityEngine;

//页面按钮排在滚动列表里的页面菜单：换页时把列表滚到那一页的按钮
public class ScrollPageMenu : ButtonPageMenu
{
	public UIScrollList scrollList;
	
	public override void ChangePage(int pageIndex)
	{
		base.ChangePage(pageIndex);
		
		if(PageNum > 1)
		{
			scrollList.ScrollListTo((float)pageIndex / (PageNum - 1));
		}
	}
}
