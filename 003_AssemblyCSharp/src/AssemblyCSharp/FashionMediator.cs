/*
 * Forwards fashion and title notifications to the fashion window. It registers eleven notification
 * names, and each case casts the body and calls one FashionWindow method, covering the selected
 * fashion, equipped items, the title list, the current title and panel display state.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Interfaces;
using PureMVC.Patterns;
namespace AssemblyCSharp{
	public class FashionMediator:Mediator{
		public new const string NAME = "FashionMediator";
		
		public FashionMediator(object viewComponent):base(NAME,viewComponent){
			
		}
		
		/// <summary>
		/// Gives null if the view component is not a FashionWindow, and every handler call then
		/// throws.
		/// </summary>
		public FashionWindow getView(){
			return ViewComponent as FashionWindow;
		}
		
		public override IList<string> ListNotificationInterests (){
			List<string> attentionEvents = new List<string>();
			attentionEvents.Add("updateSingleItem");
			attentionEvents.Add("showSelectedFashion");
			attentionEvents.Add("sFashionInfo");
			attentionEvents.Add("refreshFashionItem");
			attentionEvents.Add("refreshTitleList");
			attentionEvents.Add("setCurrentTitle");
			attentionEvents.Add("setCurrentTitleImage");
			attentionEvents.Add("updateTitleProp");
			attentionEvents.Add("showPanelBg");
			attentionEvents.Add("setSelectFashionVo");
			attentionEvents.Add("disableProPanel");
			
			return attentionEvents;
		}
		
		/// <summary>
		/// Each listed name has its own case, and unlisted names are not passed on to the base
		/// class. A cast throws when the body has a different type.
		/// </summary>
		public override void HandleNotification (INotification notification){
			string name = notification.Name;
			object body = notification.Body;
			switch(name)
			{
			case "showSelectedFashion":
				getView().showSelectedFashion((ToolVO)body);
			break;
			case "sFashionInfo":
				getView().returnFashionInfo((Hashtable)body);
				break;
			case "updateSingleItem":
				getView().rUpdateItem((string)body);
				//装备item刷新
				break;
			case "refreshFashionItem":
				getView().reFreshBodyFashion((int)body);
				break;
		
			case "refreshTitleList":
				//刷帅找称号
				getView().refreshTitleList((Hashtable)body);
				break;
			case "setCurrentTitle":
				//设置头衔Nanel
				getView().setCurrentTitle((TitleVo)body);
				break;
			case "setCurrentTitleImage":
				//设置头衔Nanel
				getView().setCurrentTitleImage((TitleVo)body);
				break;
			case "updateTitleProp":
				//刷新加成
				getView().updateTitleProp(body.ToString());
				break;
			case "showPanelBg":
				getView().showPanelBg(body.ToString());
				break;
			case "setSelectFashionVo":
				getView().setSelectFashionVo((ToolVO)body);
				break;
			case "disableProPanel":
				getView().disableProPanel((bool)body);
				break;
			}
			
		}
	}
}
