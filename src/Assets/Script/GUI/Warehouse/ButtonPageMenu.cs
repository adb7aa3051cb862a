/*
 * A page menu whose pages are the PageIcons held by pageIconManager; all of them share the
 * warehouse's icon row. Initialize gives each page its index and its page number within its item
 * type's bag, then selects page 0.
 */
using UnityEngine;

//用按钮换页的页面菜单：每个PageIcon是一页，仓库的物品栏每一页共用
public class ButtonPageMenu : MonoBehaviour, IPageMenu
{
	//页面按钮（单选）
	public PageIconManager pageIconManager;
	
	//仓库的物品栏
	private IWarehouseIcon[] warehouseIcons;
	
	public int PageItemsNum
	{
		get { return warehouseIcons.Length; }
	}
	
	public int PageNum
	{
		get { return Pages.Length; }
	}
	
	public int SelectingPageID
	{
		get { return pageIconManager.GetSelectingID(); }
	}
	
	public PageIcon[] Pages
	{
		get { return pageIconManager.get_Icons(); }
	}
	
	void OnDestroy()
	{
		warehouseIcons = null;
	}
	
	public virtual void ChangePage(int pageIndex)
	{
		Pages[pageIndex].set_Selected();
	}
	
	public void Initialize(IWarehouseIcon[] icons, IItemBag itemBag)
	{
		warehouseIcons = icons;
		
		PageIcon[] pages = Pages;
		int pageOfBag = 0;
		// A page's number within its type is the count of earlier pages with the same type, so
		// types A, B, A give 0, 0, 1.
		for(int i = 0; i < pages.Length; i++)
		{
			//同类型道具的第几页
			pageOfBag = 0;
			for(int j = 0; j < i; j++)
			{
				if(pages[j].itemTypeInPage == pages[i].itemTypeInPage)
				{
					pageOfBag++;
				}
			}
			
			pages[i].Initialize(icons, i, pageOfBag);
			pages[i].SetItemBag(itemBag);
		}
		
		ChangePage(0);
	}
	
	public void SetItemBag(IItemBag itemBag)
	{
		foreach(PageIcon page in Pages)
		{
			page.SetItemBag(itemBag);
		}
	}
	
	public void RefreshCurrentPage()
	{
		int pageIndex = SelectingPageID;
		// -1 means no page is selected, so nothing is redrawn.
		if(pageIndex != -1)
		{
			Pages[pageIndex].ShowItems();
		}
	}
}
