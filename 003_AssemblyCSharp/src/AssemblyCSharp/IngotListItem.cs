/*
 * List cell for one purchase option. setData builds a PayIngotItem child and fills it with a
 * PayAmountObject. A click copies that option's ingot and waresid into static PayWindow fields and
 * then sends the "sGetServerFlag" notification, so whatever handles that notification can read the
 * chosen values from PayWindow.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class IngotListItem : DragListCell
    {
        private PayIngotItem item;

        protected override void createChildren()
        {
            onClick = OnItemClick;
            base.createChildren();
        }

        private void init()
        {
            item = UICreate.create<PayIngotItem>(gameObject);
            item.name = "PayIngotItem";
            item.InitItem();
        }

        protected override void setData(object v)
        {
            init();
            // The as cast passes null to SetData when the value is not a PayAmountObject.
            item.SetData(v as PayAmountObject);
        }

        public override void clean()
        {
        }

        private void OnItemClick(GameObject sender)
        {
            AudioUtil.playClickBtnSound();
            PayWindow.ingot = item.amountObject.ingot;
            PayWindow.waresid = item.amountObject.waresid;
            AppFacade.getInstance().SendNotification("sGetServerFlag");
        }
    }
}


/// <summary>
/// Plain data for one purchase option; the cell hands it to PayIngotItem.SetData, and a click reads
/// ingot and waresid from it.
/// </summary>
public class PayAmountObject
{
    public int rmb;
    public int ingot;
    public int waresid;
}
