/// <summary>
/// Plain data for one car choice: name, tier, health, cost and currency type.
/// </summary>
public class CarVo {
	public string name;
	public int type;
	public int health;
	public int money;
	public int moneyType;
}
