/*
 * Pet stats on top of AnData; the constructor tags each pet with kind PET and category MOUNTS.
 */
namespace AssemblyCSharp
{
    public class PetData : AnData
    {
        public long ownerId;
        public bool self;
        public int ability;
        public int growth_lvl;

        public PetData()
        {
            kind = AnKind.PET;
            category = AnCategory.MOUNTS;
        }
    }
}
