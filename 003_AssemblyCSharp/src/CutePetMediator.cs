/*
 * Connects the pet window to PureMVC notifications. It declares the notification names it wants
 * and forwards each handled one to the matching sub-panel of CutePetWindow, casting the body to
 * the type that panel expects. Names in the interest list with no case in the switch are received
 * and have no effect.
 */
using System.Collections;
using System.Collections.Generic;
using PureMVC.Patterns;
using Proto;
using PureMVC.Interfaces;

public class CutePetMediator:Mediator
{
	/// <summary>
	/// Hides the base NAME, so the mediator is registered and looked up under this string.
	/// </summary>
	public new  const string NAME = "CutePetMediator";
	
	public CutePetMediator(object viewComponent):base(NAME, viewComponent)
	{
		 
	}
	
	public CutePetWindow getView()
	{
		// Returns null if the view component is not a CutePetWindow, and every handler below would
		// then throw.
		return ViewComponent as CutePetWindow;
	}
	
	public override IList<string> ListNotificationInterests()
	{
		List<string> re = new List<string>();
		re.Add("rFusePet");
		re.Add("rGetPetInfo");
		re.Add("selectePet");
		re.Add("rGetPetLIst");
		re.Add("rGetPetGrowUp");
		re.Add("rPromotoPetGrowUp");
		re.Add("rGetPetSoul");
		re.Add("rUpdatePetSoul");
		re.Add("rGetPetSkillList");
		re.Add("rGetPetSkillPackList");
		re.Add("addPetSkill");
		re.Add("setPetListIndex");
		re.Add("delPetSkill");
		re.Add("rAddPetSkillList");
		re.Add("rEatPetSkillList");
		re.Add("rAddPetSkillPack");
		re.Add("rEatPetSkillPack");
		re.Add("rListEatList");
		re.Add("rRealizePetSkillError");
		re.Add("rFusePetSuss");
		re.Add("rRemoveFusePet");
		re.Add("rsPetSkillEat");
		re.Add("enableChangeNameBtn");
		re.Add("UpdateMoney");
		re.Add("R_PANEL_MONEY");
		return re;
	}

	public override void HandleNotification(INotification notification)
	{
		string name = notification.Name;
		object body = notification.Body;
		switch (name) {
		case "rGetPetLIst":
			// Each cast uses 'as', so a body of the wrong type reaches the view as null rather
			// than throwing here.
			getView().setPetList(body as List<object>);
			break;
		case "selectePet":
			getView().petsPanel.setSelectPet();
			break;
		case "rGetPetInfo":
			getView().setPetDetailInfo(body as PetDetailInfoVO);
			break;
		case "rPromotoPetGrowUp":
			getView().petsPanel.petGrowUP.rGrowUpHandler(body as PetGrowUpVO);
			break;
		case "rGetPetSoul":
			getView().petsPanel.petForgeSoul.setSoulData(body as PetSoulVO);
			break;
		case "rUpdatePetSoul":
			getView().petsPanel.petForgeSoul.forgeSoulReturn(body as PetSoulVO);
			break;
		case "rGetPetGrowUp":
			getView().petsPanel.petGrowUP.setGrowUpValue(body as PetGrowUpVO);
			break;
		case "rRemoveFusePet":
			getView().petsPanel.petFuse.resetFuseData();
			break;
		case "rFusePet":
			getView().petsPanel.petFuse.setFuseData(body as PetDetailInfoVO);
			break;
		case "setPetListIndex":
			// Unboxes directly, so this notification's body must be a boxed int or the cast
			// throws.
			getView().petsPanel.petListPanel.setIndex((int)body);
			break;
		case "rFusePetSuss":
			getView().petsPanel.petFuse.playEffect();
			break;
		case "enableChangeNameBtn":
			getView().petsPanel.petInfomations.enableNameBtn();
			break;
		case "UpdateMoney":
			getView().setMoney();
			break;
		case "R_PANEL_MONEY":
			getView().setPanelMoney(body as Proto51400152);
			break;
		}
	}
}
