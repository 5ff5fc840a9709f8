/*
 * Sprite-sheet animation layout read by SequenceThing: grid size, frame rate and named frame
 * positions.
 */
using System.Collections.Generic;


namespace AssemblyCSharp
{
    public class SquenceData : ThingData
    {
        public int col;     //列数
        public int row;     //行数
        public int fps=3;     //帧率
        public Dictionary<string, int> animationDic= new Dictionary<string,int>();   //序列帧动画，以字典存储,以动画名称为键，以序列帧指定位置为值
       
    }
}
