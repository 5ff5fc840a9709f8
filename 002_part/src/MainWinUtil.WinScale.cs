public partial class MainWinUtil
{
    /// <summary>
    /// Window frame sizes taken off the screen when isFullScreen is false.
    /// </summary>
    private static int widthGap = 110;
    private static int heightGap = 86;
    public MainWinUtil()
    {
    }

    /*
     * 比例设置 当前窗口占主窗口比例
     * winW 
     * winH
     * isFullScreen
     * screenW
     * screenH
     */
    public static float calWinScale(int winW, int winH, bool isFullScreen, float screenW, float screenH)
    {

        float fScreenW = screenW - (isFullScreen ? 0 : widthGap);
        float fScreenH = screenH - (isFullScreen ? 0 : heightGap);

        float wh = fScreenH / winH;
        float ww = wh * winW;

        float wwNew = fScreenH;
        if (ww > fScreenW)
        {			//宽度也超过了

            // Example: 1136x640 on a full 960x640 screen gives ww 1136 > 960, so nwh is about
            // 0.845 and the returned scale about 0.845.
            float nwh = fScreenW / ww;

            ww = fScreenW;

            wwNew *= nwh;
        }

        float sw = ww / winW;

        float sh = wwNew / winH;
        return sh;
    }
}
