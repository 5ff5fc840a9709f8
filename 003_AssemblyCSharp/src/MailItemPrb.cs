/*
 * Draws one row of the mail list and routes its clicks. setData builds the child widgets on first
 * use, fills them from a ProtoMailInfo and records the mail ID that both click handlers use.
 */
using UnityEngine;

using Proto;

using AssemblyCSharp;
public class MailItemPrb : MonoBehaviour {

	
	private UISprite bg;
	private UISprite stateImage;
	private UILabel nameLab;
	private UILabel stateLab;
	private UILabel timeLab;
	private UILabel titleLab;
	private UILabel lefttime;
	private Button extractBtn;
	private long thisMailID;
	private BoxCollider bc;
	
	/// <summary>
	/// Each widget is built only while its field is null, so repeated setData calls reuse the same
	/// widgets; the click listener is reassigned every time.
	/// </summary>
	private void CreateChildren(){
		if(bg==null){
			bg=UICreate.createUISprite(gameObject,"defaultBaseboard6",290,-45,null,null);
			bg.name="backGround";
			bg.type=UISprite.Type.Sliced;
			bg.SetDimensions(732,84);
	        bg.depth=-1;
		}
		if(stateImage==null){
			stateImage=UICreate.createUISprite(gameObject,"haveReadMail",-30,-49,null,null);
			stateImage.SetDimensions(51,48);
		}
		if(nameLab==null){
			nameLab=UICreate.createLabel(gameObject,"",22,-27);
			nameLab.pivot=UIWidget.Pivot.Center;
			nameLab.transform.localPosition=new Vector3(85,-27);
			nameLab.name="sendName";
            nameLab.depth=2;
		}
		if(stateLab==null){
			stateLab=UICreate.createLabel(gameObject,"",66,-59);
			stateLab.name="stateLab";
            stateLab.depth=2;
		}
		if(timeLab==null){
			timeLab=UICreate.createLabel(gameObject,"",170,-27);
			timeLab.name="timeLab";
            timeLab.depth=2;
		}
		if(titleLab==null){
			titleLab=UICreate.createLabel(gameObject,"",170,-59);
			titleLab.name="titleLab";
			titleLab.overflowMethod=UILabel.Overflow.ClampContent;
			titleLab.SetDimensions(250,20);
            titleLab.depth=2;
		}
		if(lefttime==null){
			lefttime=UICreate.createLabel(gameObject,"");
			lefttime.name="lefttime";
			lefttime.pivot=UIWidget.Pivot.Center;
            lefttime.depth=2;
			lefttime.transform.localPosition=new Vector3(610,-64);
		}
		if(extractBtn==null){
			extractBtn=UICreate.createButton(gameObject,LanUtil.getValue(100063),524,-45,104,52);
			extractBtn.setDepth(1);
			extractBtn.setFontSize(new Vector3(22,22));
			extractBtn.name="extractBtn";
			extractBtn.onClick=onExtracClick;
		}
		if(bc==null){
			bc=gameObject.AddComponent<BoxCollider>();
			bc.center =new Vector3(289f,-45f);
			bc.size=new Vector3(732f,84f);
		}
		UIEventListener listener=UIEventListener.Get(gameObject);
		listener.onClick=onMailClick;
	}
	
	public void setData(ProtoMailInfo mailInfo){
		CreateChildren();
		// The read and unread icons differ in height, 48 versus 34.
		if(mailInfo.has_read==1){
			stateImage.spriteName="haveReadMail";
			stateImage.SetDimensions(51,48);
			stateImage.name="mailIcon";
			stateLab.text=LanUtil.getValue(100058);
		}else{
			stateImage.spriteName="noReadMail";
			stateImage.SetDimensions(51,34);
			stateImage.name="mailIcon";
			stateLab.text=LanUtil.getValue(100059);
		}
		// System mail shows a fixed localized sender name instead of role_name.
		nameLab.text=mailInfo.mail_type==MailDataCenter.SYSTEMMAIL?LanUtil.getValue(100060):mailInfo.role_name;
		timeLab.text=LanUtil.getValue(100061)+TimeTransform.GetNoralTime(mailInfo.mail_time.ToString());
		titleLab.text=LanUtil.getValue(100062)+mailInfo.mail_title;
		// The [ff0000] prefix is NGUI colour markup that shows the text in red; minutes are
		// multiplied by 60, so 90 minutes left passes 5400.
		lefttime.text="[ff0000]"+TimeTransform.getInstance().transTimeLeft(mailInfo.left_minute*60);
		thisMailID=mailInfo.mail_id;
		// The extract button is shown only for mail with an attachment.
		extractBtn.gameObject.SetActive(mailInfo.has_attach==1);
	}
	
	private void onExtracClick(GameObject go){
		// thisMailID is a long, so the boxed body matches the (long) unboxing in MailCommand.
		AppFacade.getInstance().SendNotification("sSubmitAttachment",thisMailID);
	}
	
	//邮件点击触发的事件
	public void onMailClick(GameObject go){
		// Opens the reading pane for the mail this row last displayed.
		ReadMailPane.getInstance().showWindow(thisMailID);
	}
	
	/// <summary>
	/// bg exists only after setData has run at least once.
	/// </summary>
	public void SetSelect(bool Selected)
    {
        bg.spriteName = Selected ? "defaultBaseboard4" : "defaultBaseboard3";
    }
}
