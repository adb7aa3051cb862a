/*
 * One page button of the warehouse. All pages share a single row of icons, and each page fills
 * them from its own item bag, starting at its page-of-bag number times the icon count. Initialize
 * and SetItemBag must both run before the page is shown, because ShowItems and FindItemInPage read
 * icons and itemBag. Pressing an unselected page plays a click, selects it, shows its items, then
 * fires pageSelectedEvent.
 */
using UnityEngine;

// 倉庫的一頁：記得這頁放的物品類型與它是背包中同類物品的第幾頁，
// 選到時把這頁的物品放到倉庫共用的物品欄上
public class PageIcon : SelectableIconButton
{
	public delegate void PageSelectedEvent();
	public PageSelectedEvent pageSelectedEvent;
	
	//这页显示的道具类型
	public ItemTable.ItemType itemTypeInPage;
	
	//仓库的物品栏，每一页共用
	[HideInInspector]
	public IWarehouseIcon[] icons;
	
	//这页道具类型的背包
	private IItemBag itemBag;
	//同类型道具的第几页
	private int intPageOfBag;
	//仓库的第几页
	private int intPageOfWarehouse;
	
	protected override void OnDestroy()
	{
		base.OnDestroy();
		pageSelectedEvent = null;
		icons = null;
		itemBag = null;
	}
	
	public void Initialize(IWarehouseIcon[] _icons, int pageOfWarehouse, int pageOfBag)
	{
		icons = _icons;
		intPageOfWarehouse = pageOfWarehouse;
		intPageOfBag = pageOfBag;
	}
	
	//大背包里找这页类型的小背包
	public void SetItemBag(IItemBag _itemBag)
	{
		itemBag = _itemBag;
		// The first sub-bag whose AllowedType matches this page's type replaces the bag passed in.
		// If none matches, or there are no sub-bags, the whole bag is kept.
		if(_itemBag.SmallBag != null)
		{
			foreach(IItemBag bag in _itemBag.SmallBag)
			{
				if(bag.AllowedType == itemTypeInPage)
				{
					itemBag = bag;
					break;
				}
			}
		}
	}
	
	//把这页的道具放到物品栏上，物品栏的选取会被取消
	public void ShowItems()
	{
		// With 20 icons, page 2 of the bag starts at bag index 40 and shows indexes 40 to 59.
		int startIndex = intPageOfBag * icons.Length;
		for(int i = 0; i < icons.Length; i++)
		{
			icons[i].PageOfBag = intPageOfBag;
			icons[i].PageOfWarehouse = intPageOfWarehouse;
			icons[i].IndexInPage = i;
			
			SelectableIconButton button = icons[i] as SelectableIconButton;
			if(button != null)
			{
				button.HideSelected();
			}
			
			icons[i].ChangeItem(itemBag.get_ItemFromBag(startIndex + i));
		}
	}
	
	//道具在这页的物品栏位置，不在这页时返回-1
	public int FindItemInPage(IItemData item)
	{
		int startIndex = intPageOfBag * icons.Length;
		for(int i = 0; i < icons.Length; i++)
		{
			if(itemBag.get_ItemFromBag(startIndex + i) == item)
			{
				return i;
			}
		}
		return -1;
	}
	
	public override void ProcessInput(ref POINTER_INFO ptr)
	{
		if(ptr.evt != POINTER_INFO.INPUT_EVENT.PRESS)
		{
			return;
		}
		if(!IsSelecting())
		{
			MenuSoundManager.instance.PlayMenuSound(MenuSoundType.click);
			set_Selected();
		}
	}
	
	public override void set_Selected()
	{
		base.set_Selected();
		ShowItems();
		
		if(pageSelectedEvent != null)
		{
			pageSelectedEvent();
		}
	}
}
