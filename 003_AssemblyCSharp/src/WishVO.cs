/// <summary>
/// One wish entry: the wisher's name, level, wish text and role id.
/// </summary>
public class WishVO
{
		public string name;
		public int level;
		public string wish;
		public long role_id;
}
