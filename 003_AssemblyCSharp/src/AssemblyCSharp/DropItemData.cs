/*
 * Dropped item data: ids, protection time, auto pick-up (on by default) and amount (default one).
 */
namespace AssemblyCSharp
{
    public class DropItemData : ThingData
    {
        public int id;
        public int type;
        public int dropItemType;
        public int protectTime;
        public bool isAutoPickUp = true;
        public int amount = 1;
    }
}
