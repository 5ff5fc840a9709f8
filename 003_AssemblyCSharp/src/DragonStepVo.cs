/// <summary>
/// Plain holder of four public integer fields with no behaviour.
/// </summary>
public class DragonStepVo
{
    
    public int isRandom;
    public int point;
    public int endPos;
    public int endHp;
    
    public DragonStepVo() {

    }
}
