/*
 * Static helpers for payment: a shared charge-status list, a panel cell index, and a generator of
 * random strings made only of decimal digits.
 */
using UnityEngine;
using System.Collections.Generic;

using Proto;

/// </summary> 
/// 客户端充值辅助类 
/// <summary> 
public class PayUtil
{
    public static List<ProtoPairObj> chargeStatusList = new List<ProtoPairObj>();
    public static int chargeBackPanelCellIndex = 0;

    /// </summary> 
    /// 随机生成数值代码 
    /// <summary> 
    public static string GenerateCheckCodeNum(int codeCount)
    {
        string str = string.Empty;

        System.Security.Cryptography.RNGCryptoServiceProvider random = new System.Security.Cryptography.RNGCryptoServiceProvider();
        byte[] buffer = new byte[4];

        for (int i = 0; i < codeCount; i++)
        {
            random.GetBytes(buffer);
            // The mask clears the sign bit, so % 10 yields 0 to 9, and adding 0x30 maps that to
            // the characters '0' to '9'. A codeCount of 0 or less returns an empty string.
            int num2 = System.BitConverter.ToInt32(buffer, 0) & 0x7fffffff;

            str = str + ((char)(0x30 + ((ushort)(num2 % 10)))).ToString();
        }
        return str;
    }
}
