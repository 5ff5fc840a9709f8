/**************
 * 语音消息
 * /**********/
public class VoiceMsgVO
{
    public long voiceId;
    public int timestamp;
    public long roleID;
    public int voiceLength;
    /// <summary>
    /// Null until filled, so readers must check before use.
    /// </summary>
    public byte[] vcontent = null;//语音内容
}
