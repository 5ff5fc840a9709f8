/// <summary>
/// Adds a pet model id, a property type and unUse (default 0) to ToolVO.
/// </summary>
public class PropsVO : ToolVO
{
    public string model; //宠物模型ID

    public int property; //宠物属性类型

    public int unUse = 0;
}
