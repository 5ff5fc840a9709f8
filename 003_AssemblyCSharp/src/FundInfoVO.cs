/// <summary>
/// Per-card fund state: button mode, remaining times, price and recharge total.
/// </summary>
public class FundInfoVO
{
	public int buttonState;

	public int leftTimes;

	public int price;

	public int recharge;
}
