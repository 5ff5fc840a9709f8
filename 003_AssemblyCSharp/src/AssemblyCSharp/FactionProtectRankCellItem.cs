/*
 * One row of the ranking list, showing a RankInfoVO's rank, name and score. setData stores the row
 * value and uses Unity's Invoke to call the parameterless setData 0.1 seconds later. That call
 * writes the labels and colors the row green when the name equals the player's nickname, white
 * otherwise.
 */
using UnityEngine;

namespace AssemblyCSharp
{
    public class FactionProtectRankCellItem : DragListCell
    {
        private UILabel rankLabel;
        private UILabel nameLabel;
        private UILabel scoreLabel;
        private UISprite cellBg;
        /// <summary>
        /// Holds the latest row value for the delayed fill; if data arrives twice within 0.1
        /// seconds, both delayed calls read the second value.
        /// </summary>
        private object data;

        public FactionProtectRankCellItem() 
        {
           
        }



        protected override void createChildren()
        {
            transform.localScale = Vector3.one;
            base.createChildren();

            if (this.cellBg == null)
            {
                this.cellBg = UICreate.createUISprite(gameObject, "defaultBaseboard3", 315, -20);
                // 617+9+1 gives a background width of 627.
                cellBg.SetDimensions(617+9+1, 30);
            }


            if (this.rankLabel == null)
            {
                rankLabel = UICreate.createBlackLabel(gameObject, "", 25, -20, 100, 30, 20);
                rankLabel.transform.localPosition = new Vector3(25, -20,-1);
                rankLabel.depth = 1;
                rankLabel.effectStyle = UILabel.Effect.Outline;
            }
            if (this.nameLabel == null)
            {
                
                nameLabel = UICreate.createBlackLabel(gameObject, "",280, -20, 100, 30, 20);
                nameLabel.transform.localPosition = new Vector3(280, -20,-1);
                nameLabel.depth = 1;
                nameLabel.effectStyle = UILabel.Effect.Outline;
            }
            if(this.scoreLabel == null)
            {
                scoreLabel = UICreate.createBlackLabel(gameObject,"", 540, -20, 100, 30, 20);
                scoreLabel.transform.localPosition = new Vector3(540, -20,-1);
                scoreLabel.depth = 1;
                scoreLabel.effectStyle = UILabel.Effect.Outline;
            }
        }

        protected override void setData(object data)
        {
            base.setData(data);

            this.data = data;

            // Invoke finds the method by name and calls it with no arguments after 0.1 seconds.
            Invoke("setData", 0.1f);
        }


        private void setData()
        {
            // data must be a non-null RankInfoVO here, or the cast or the member access throws.
            rankLabel.text = ((RankInfoVO)data).lastRankHang.ToString();
            nameLabel.text = ((RankInfoVO)data).rankName;
            scoreLabel.text = ((RankInfoVO)data).rankFighting.ToString();

            // Both branches set colors, so a row shown green before turns white again when it gets
            // another player's data.
            if (((RankInfoVO)data).rankName == PlayerData.getInstance().data.nickname)
            {
                rankLabel.color = Color.green;
                nameLabel.color = Color.green;
                scoreLabel.color = Color.green;
            }
            else
            {
                rankLabel.color = Color.white;
                nameLabel.color = Color.white;
                scoreLabel.color = Color.white;
            }
        }
    }
}
