/*
 * A draggable list cell that shows one DragonVo as a single atlas image, choosing which image to
 * load and its size from the value's type. createChildren builds the image, then reapplies any
 * depth and data stored earlier, so setDepth and setMyData work whether they are called before or
 * after the image exists. dispose releases the image.
 */
using UnityEngine;
namespace AssemblyCSharp
{
	public class DragonBoatCellItem:DragListCell
	{
		private DragonVo _data;
		private UIAtlasImage bgImage;

		private int depth = 0;

		protected override void createChildren()
		{
			bgImage = UICreate.createUIAtlasImage(this.gameObject, UrlManager.ModuleAtlasPath("dragonRoad","3","uiatlas"),35,-35,88,89);
			bgImage.setLocation(0,-8,0);
			// Replays the depth and data stored before the image existed; without these calls,
			// earlier settings would never reach it.
			setDepth(depth);
			setMyData(_data);
		}

        public void setDepth(int d)
        {
			depth = d;
			if (bgImage != null)
			{
				bgImage.setDepth(d);
			}
        }

		public void setMyData(DragonVo data)
		{
			_data = data;
			// The data is kept even when the image is not built yet, so createChildren can apply
			// it later.
			if(_data == null || bgImage == null) return;
			// Resets the position and visibility, because a type 6 offset or a type 3 hide from
			// the previous value would otherwise carry over.
			bgImage.setLocation(0,0,0);
			bgImage.gameObject.SetActive(true);
			// Types 4 and 5 choose the image by value, e.g. type 4 with value 2 loads "forward2";
			// type 3 hides the image; any other type loads the image named after its type number.
			if(_data.type == 4){
				bgImage.Url = UrlManager.ModuleAtlasPath("dragonRoad","forward"+_data.value,"uiatlas");
			}else if(_data.type == 5){
				bgImage.Url = UrlManager.ModuleAtlasPath("dragonRoad","back"+_data.value,"uiatlas");
			}else if(_data.type == 3){
				bgImage.gameObject.SetActive(false);
			}else{
				bgImage.Url = UrlManager.ModuleAtlasPath("dragonRoad",data.type.ToString(),"uiatlas");
			}
			if(_data.type == 1){
				bgImage.setSize(54,21);
			}else if(_data.type == 2){
				bgImage.setSize(54,21);
			}else if(_data.type == 3){
				bgImage.setSize(84,90);
			}else if(_data.type == 4){
				bgImage.setSize(55,40);
			}else if(_data.type == 5){
				bgImage.setSize(51,35);
			}else if(_data.type == 6){
				bgImage.setLocation(-1,6,0);
				bgImage.setSize(57,51);
			}else if(_data.type == 7){
				bgImage.setSize(59,58);
			}else if(_data.type == 8){
				bgImage.setSize(69,59);
			}else{
				bgImage.setSize(36,54);
			}
		}

		public void changTo(int roundIndex)
		{
			if(roundIndex == 1){
				bgImage.Url = UrlManager.ModuleAtlasPath("dragonRoad","3","uiatlas");
			}else{
				bgImage.Url = UrlManager.ModuleAtlasPath("dragonRoad","next","uiatlas");
			}
		}

		public DragonVo getMydata()
		{
			return _data;
		}

		public void setLocation(int x,int y,float z = 0)
		{
			this.gameObject.transform.localPosition = new Vector3(x,y,z);
		}

		public void dispose()
		{
			// Clearing the field lets dispose be called more than once.
			if(bgImage != null){
				bgImage.Clean();
				bgImage = null;
			}
		}
	}
}
