using UnityEngine;

/// <summary>
/// The values run 1 to 26 consecutively and are not powers of two, so bitwise OR of two channels
/// gives another channel's value or an unnamed one.
/// </summary>
[System.Flags]
public enum SDKPlatformCType
{
    yijie = 1,
    uc=2,
    qianyou=3,
    baidu=4,
    LeWan=5,//乐玩
    quick=6,//快用
    ljapp=7,//乐动力
    syg=8,//锁游戏
    mumayi=9,//木蚂蚁
    TanWan=10,//坦玩
    OPPO=11,//OPPO
    huawei=12,//华为
    mi=13,//小米
    qihoo=14,//360
    Vivo=15,//VIVO
    YSDK=16,//YSDK
	YY=17,//YY
	WeiUU=18,//微U
    youai=19,//优爱
	kuaifa=20,
	lying=21,
	ymfx=22,//游漫风行
	yinhu=23,
	dkm=24,//电空猫
	qianqi=25,//千奇手游
	east2d=26,//东二网络
}
