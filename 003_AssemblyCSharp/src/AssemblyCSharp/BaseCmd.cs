/*
 * Stores a command's integer type id, set on construction or later.
 */
namespace AssemblyCSharp
{
	class BaseCmd : ICmd {
		int _type_id;
		public BaseCmd (int typeId) {
			setTypeId(typeId);
		}

		public void setTypeId(int id){
			_type_id = id;
		}

		public int getTypeId() {
			return _type_id;
		}

	}
}
