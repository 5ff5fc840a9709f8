/// <summary>
/// Holds a maximum and a current hit-point value.
/// </summary>
public class BloodPoolData
{
    public int MaxHp;
    public int currentHp;
}
