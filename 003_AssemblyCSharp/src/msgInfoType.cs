public enum msgInfoType
{
    /// <summary>
    /// None is 0, the default for an unset field of this type.
    /// </summary>
    None,
    Select,       //点选
    Voice,          //语音
    Face,         //点脸
    PIV,              //接送
    
}
