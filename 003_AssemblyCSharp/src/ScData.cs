/*
 * Thing data extended with an end point and a radius; ExitData builds on it.
 */
using AssemblyCSharp;

public class ScData : ThingData
{
    public int endX;
    public int endY;
    public int radius;
}
