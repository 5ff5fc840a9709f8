/// <summary>
/// Holds one static long value, FECar, which starts at zero.
/// </summary>
class FECarData
{
    public static long FECar = 0;
    public FECarData()
    {
    }
}
