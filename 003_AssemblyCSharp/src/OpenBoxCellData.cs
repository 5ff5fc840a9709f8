/// <summary>
/// One row of the lucky-chest ranking: rank and score as the texts to show, index the row's place
/// in its page (from 1).
/// </summary>
public class OpenBoxCellData
{
	public int index;
	public string rank;
	public string name;
	public string score;
}
