/*
 * A purchase tile that shows an ingot amount, its price and a description label. InitItem must run
 * before SetData because it creates every widget that SetData and UpdateUIStyle use. SetData
 * stores the PayAmountObject, writes both numbers and starts a coroutine that moves the numbers
 * and the ingot icon one frame later, based on how many digits the ingot amount has.
 * UnloadSubviews releases the atlas backgrounds and drops the label reference.
 */
using UnityEngine;
using System.Collections;

public class PayIngotItem : MonoBehaviour {

    private UIAtlasSimpleBg bgSprite;
    private UIAtlasSimpleBg ingotIcon;
    private UIAtlasSimpleBg rmbIcon;
    private NumberImage ingotNum;
    private NumberImage rmbNum;
    private UILabel descLabel;
    public int cellIndex = 0;
	private int bandGoldCount = 0;
    public PayAmountObject amountObject;

    public void InitItem()
    {
        bgSprite = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("payPage", "pay_amount_bg"),0,0,1,1);
        bgSprite.gameObject.name = "ItemBackground";
		bgSprite.depth = 1;
        bgSprite.MakePixelPerfect();
        ingotIcon = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("payPage", "pay_big_ingot"),78,-7,1,1);
        ingotIcon.gameObject.name = "IngotIcon";
		ingotIcon.depth = 2;
        ingotIcon.MakePixelPerfect();
        rmbIcon = UICreate.createUIAtlasSimpleBg(this.gameObject, UrlManager.ModuleAtlasPath("payPage", "pay_rmb"),-110,50,1,1);
        rmbIcon.gameObject.name = "RMBIcon";
		rmbIcon.depth = 2;
        rmbIcon.MakePixelPerfect();
        ingotNum = UICreate.create<NumberImage>(this.gameObject);
        ingotNum.prefix = "pay";
        ingotNum.numWidth = 31;
        ingotNum.setDimensions(36, 46);
        rmbNum = UICreate.create<NumberImage>(this.gameObject);
		rmbNum.setLocation(-76,56,0);
        rmbNum.prefix = "pay";
        rmbNum.numWidth = 25;
        rmbNum.setDimensions(29, 37);

        // The collider starts at the background's pixel-perfect size, so the whole tile receives
        // taps. autoResizeBoxCollider keeps it matched if the background resizes.
        BoxCollider box = this.gameObject.AddComponent<BoxCollider>();
        box.size = new Vector3(bgSprite.width,bgSprite.height,0);
        bgSprite.autoResizeBoxCollider = true;

        descLabel = UICreate.createLabel(this.gameObject, "label");
        descLabel.gameObject.name = "DescLabel";
		descLabel.text = "";
        descLabel.fontSize = 20;
		descLabel.depth = 2;
        descLabel.pivot = UIWidget.Pivot.Center;
		descLabel.transform.localPosition = new Vector3(-4, -64, 0);
    }

    /// <summary>
    /// Only ever shows the description label and never hides it. It acts during the
    /// serving-activity period when status is 0 or more, and SetData always passes 0.
    /// </summary>
    public void UpdateUIStyle(int status)
    {
        if (MainWinUtil.isInServingActivityPeriod && status >= 0)
        {
            descLabel.gameObject.SetActive(true);
        }
    }

    public void SetData(PayAmountObject obj)
    {
        this.amountObject = obj;
        this.ingotNum.setNum(obj.ingot, "");
        // The digit count is the length of the decimal text, so an ingot amount of 680 gives 3.
        int digit = obj.ingot.ToString().Length;
        StartCoroutine(setIngotPos(digit));
        this.rmbNum.setNum(obj.rmb, "");
        UpdateUIStyle(0);
    }

    /// <summary>
    /// Waits one frame, then places widgets by digit count. For 3 digits: ingotNum goes to x
    /// -48+42=-6, ingotIcon to 17+36=53, and rmbNum to -132+75=-57. This replaces the (-76,56)
    /// position given to rmbNum in InitItem.
    /// </summary>
    IEnumerator setIngotPos(int digit)
    {
        yield return 0;
        this.ingotNum.setLocation(-48+14*digit,-10);
        this.ingotIcon.setLocation(17+12*digit,-7);
        this.rmbNum.setLocation(-132+25*digit,49);
    }

    /// <summary>
    /// Calls Clean on the three atlas backgrounds and nulls them. The two NumberImage fields are
    /// left untouched, and descLabel is only dereferenced.
    /// </summary>
    public void UnloadSubviews()
    {
        if (this.bgSprite != null)
        {
            this.bgSprite.Clean();
            this.bgSprite = null;
        }

        if (this.ingotIcon != null)
        {
            this.ingotIcon.Clean();
            this.ingotIcon = null;
        }

        if (this.rmbIcon != null)
        {
            this.rmbIcon.Clean();
            this.rmbIcon = null;
        }

        this.descLabel = null;
    }
}
