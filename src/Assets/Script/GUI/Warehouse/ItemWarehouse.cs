/*
 * Warehouse UI that turns an item bag into pages of icons through either a ButtonPageMenu or a
 * ScrollPageMenu. InitializePage, or Initialize with the warehouse's own icons, must run first: it
 * picks the menu, hands it the icons and the bag, and records the number of icons per page.
 * Adding, changing and removing an item go to the bag first. Afterwards the current page is
 * redrawn; after an add, the page holding the new item is shown and its icon is selected.
 */
using UnityEngine;

public class ItemWarehouse : MonoBehaviour, IWarehouseUI
{
	//设置的页面菜单，如果使用ButtonPageMenu就把buttonPageMenu设置好，
	//如果使用ScrollPageMenu就把ScrollPageMenu设置好
	//两者之间必须设置一个，且不能都设置
	public ButtonPageMenu buttonPageMenu;
	public ScrollPageMenu scrollPageMenu;
	
	//仓库自己的物品栏（设定物品栏的状态和单选）
	public ItemIconManager itemIconManager;
	
	//最终将使用的页面菜单，在InitializePage()方法中被赋值
	private IPageMenu pageMenu;
	//背包数据
	private IItemBag itemBag;	
	//每页的物品栏数
	private int intPageIconNum;
	
	//物品栏数组，是所有页面的物品栏
	private IWarehouseIcon[] warehouseItems;
	
	//这个UI是否已经初始化完毕
	public bool IsInitialized 
	{
		get
		{
			return (itemBag != null);
		}
	}
	
	
	public int PageNum
	{
		get
		{
			return pageMenu.PageNum;
		}
	}
	
	public int PageIconNum
	{
		get
		{
			return intPageIconNum;
		}
	}
	
	public ItemIcon[] ItemIcons
	{
		get
		{
			return itemIconManager.Icons;
		}
	}
	
	void OnDestroy()
	{
		itemBag = null;
	}
	
	//初始化，必须首先调用该方法
	//_itemBag是所有道具，_warehouseItems则是道具UI需要显示的所有页面的物品栏
	public void InitializePage(IItemBag _itemBag, IWarehouseIcon[] _warehouseItems)
	{
		itemBag = _itemBag;
		warehouseItems = _warehouseItems;
		
		// buttonPageMenu is checked first, so it is the one used when both menus are set.
		if(buttonPageMenu != null)
		{
			pageMenu = buttonPageMenu;
		}
		else if(scrollPageMenu != null)//两者缺一不可，且不能都存在
		{
			pageMenu = scrollPageMenu;
		}
		
		pageMenu.Initialize(warehouseItems, itemBag);
		
		intPageIconNum = warehouseItems.Length;
	}
	
	//用仓库自己的物品栏初始化
	public void Initialize(IItemBag _itemBag)
	{
		InitializePage(_itemBag, ItemIcons);
	}
	
	//为某页添加Icon点击事件，
	public void AddPageSelectedEvent(PageIcon.PageSelectedEvent selectedEvent, int pageIndex)
	{
		pageMenu.Pages[pageIndex].pageSelectedEvent += selectedEvent;
	}
	
	//给所有页的Icon添加点击事件
	public void AddSelectedEventToAllPages(PageIcon.PageSelectedEvent selectedEvent)
	{
		for(int i = 0; i < pageMenu.PageNum; ++i)
		{
			pageMenu.Pages[i].pageSelectedEvent += selectedEvent;
		}
	}
	
	//大部分情况下不会用到这个方法，道具UI会自动换页
	public void ChangePage(int pageIndex)
	{
		pageMenu.ChangePage(pageIndex);
	}
	
   //更换道具背包数据
	public void SetItemBag(IItemBag _itemBag)
	{
		itemBag = _itemBag;
		pageMenu.SetItemBag(itemBag);
		pageMenu.RefreshCurrentPage();
	}
	
	//刷新当前页
	public void RefreshItems()
	{
		pageMenu.RefreshCurrentPage();
	}
	
	//检查指定的道具在背包里是否已满
	public bool IsFull(IWarehouseIcon addingitem)
	{
		return !(itemBag.is_BagAvalible(addingitem.ItemData));
	}
	
	//向背包中添加道具
	public bool AddItem(IWarehouseIcon item)
	{		
		if(itemBag == null)
		{
			return false;
		}
		
		bool result = itemBag.add_ItemToBag(item.ItemData);
		if(!result)
		{
			Debug.LogWarning("faile to add item");
		    return result;
		}
		{
			ChangePageByAddedItem(item);
		}		
		
		return result;
	}
	
	//将背包的道具换(GM用)，refreshItems指示传过来的道具在该页是否需要刷新,true表示需要刷新并无需确认Icon在画面上被谁设置了
	public bool ChangeItem(IWarehouseIcon item, IItemData newItem, bool refreshItems)
	{
		if(itemBag == null)
		{
			return false;
		}
		
		// Bag index from page and slot: with 20 icons per page, slot 3 on bag page 1 is index 23.
		int bagIndex = item.PageOfBag *pageMenu.PageItemsNum + item.IndexInPage;
		if(refreshItems)
		{
			// An icon index of -1 makes the other overload redraw the whole current page instead
			// of a single icon.
			return ChangeItem(bagIndex, -1, newItem);
		}
		else
		{
			return ChangeItem(bagIndex, item.IndexInPage, newItem);
		}	
	}
	
		/// <summary>
		/// The bag is changed first, and the display is updated even when the bag call returns
		/// false.
		/// </summary>
		public bool ChangeItem(int bagIndex, int iconIndex, IItemData newItem)
	{
		bool result = itemBag.change_ItemFromBag(bagIndex, newItem);
		if(iconIndex < 0)
		{
			pageMenu.RefreshCurrentPage();
		}
		else
		{
			warehouseItems[iconIndex].ChangeItem(newItem);
		}
		return result;
	}
	
	//从背包里拿走道具，分页存储需要处理
	public bool RemoveItem(IWarehouseIcon item)
	{
		if(itemBag == null)
		{
			return false;
		}
		
		//把道具UI中的Icon下标和背包下标换算一下,只支持水平滚动
		bool result = itemBag.sub_ItemByIndex(item.ItemData.ItemType, item.PageOfBag*intPageIconNum + item.IndexInPage);
		
		//如果被拿走的道具在当前页时，也需要刷新
		if(pageMenu.SelectingPageID == item.PageOfWarehouse)
		{
			pageMenu.RefreshCurrentPage();
		}
		return result;
	}
	
	//根据被添加道具的类型改变当前页
	void ChangePageByAddedItem(IWarehouseIcon item)
	{
		// Both values start at 0, so if no page of the item's type finds it, page 0 and its first
		// icon are used. When several pages hold it, the last page found wins.
		int moveToPage = 0;
		int moveToIndex = 0;
		int result = 0;
		
		for(int index = 0; index < pageMenu.Pages.Length;++index)
		{
			if(item.ItemData.ItemType == pageMenu.Pages[index].itemTypeInPage)
			{
				result = pageMenu.Pages[index].FindItemInPage(item.ItemData);
				if(result != -1)
				{
					moveToPage = index;
					moveToIndex = result;
				}
			}
		}
		
		if(moveToPage == pageMenu.SelectingPageID)//仍然在当前页，刷新当前页内容就行
		{
			RefreshItems();
		}
		else//不再当前页换页
		{
			ChangePage(moveToPage);
		}
		
		// The icon is selected after the page change because ShowItems clears the selection on
		// every icon.
		pageMenu.Pages[moveToPage].icons[moveToIndex].set_Selected();
	}
	
}
