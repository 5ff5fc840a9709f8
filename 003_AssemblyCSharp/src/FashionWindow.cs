/*
 * Places FashionPanel in the window's content and registers FashionMediator, which calls these
 * methods. Every method forwards to the panel except showPanelBg, which sets the window's own
 * background.
 */
using System.Collections;
using AssemblyCSharp;

/// <summary>
/// Fashion window: FashionPanel (clothes, weapons and titles tabs) inside the window frame; every
/// FashionMediator call is handed to the panel.
/// </summary>
public class FashionWindow : Window
{
	private FashionPanel fashionPanel;

	protected override void OnStart()
	{
		setSize(974, 535);
		fashionPanel = UICreate.create<FashionPanel>(content);
		AppFacade.getInstance().RegisterMediator(new FashionMediator(this));
	}

	public void showSelectedFashion(ToolVO vo)
	{
		fashionPanel.showSelectedFashion(vo);
	}

	public void returnFashionInfo(Hashtable table)
	{
		fashionPanel.setListData(table);
	}

	public void rUpdateItem(string id)
	{
		fashionPanel.rUpdateItem(id);
	}

	public void reFreshBodyFashion(int btnText)
	{
		fashionPanel.refreshBodyFashion(btnText);
	}

	public void refreshTitleList(Hashtable table)
	{
		// The title list goes through the same setListData as the outfit list.
		fashionPanel.setListData(table);
	}

	public void setCurrentTitle(TitleVo vo)
	{
		fashionPanel.setCurrentTitle(vo);
	}

	public void setCurrentTitleImage(TitleVo vo)
	{
		fashionPanel.setCurrentTitleImage(vo);
	}

	public void updateTitleProp(string str)
	{
		fashionPanel.updateTitleProp(str);
	}

	public void showPanelBg(string name)
	{
		setBGStyle(name);
	}

	public void setSelectFashionVo(ToolVO vo)
	{
		fashionPanel.setCurrentFashionVo(vo);
	}

	public void disableProPanel(bool disable)
	{
		fashionPanel.disableProPanel(disable);
	}

	public override void destroy()
	{
		// The mediator is removed first, so it stops forwarding calls before the panel is disposed
		// and nulled.
		AppFacade.getInstance().RemoveMediator(FashionMediator.NAME);
		if (fashionPanel != null)
		{
			fashionPanel.dispose();
			fashionPanel = null;
		}
		base.destroy();
	}
}
