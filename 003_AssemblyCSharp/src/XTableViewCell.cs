/*
 * Base cell for XTableView. CreateSubviews adds a clickable collider that passes clicks and
 * cellIndex to cellDidSelected, and subclasses override SetData, DestroySubviews and
 * CellDidSelected.
 */
using AssemblyCSharp;
using UnityEngine;

	public class XTableViewCell : MonoBehaviour {
		
		public XTableViewCellDidSelectedEventHandler cellDidSelected;
		public int cellIndex = 0;
		public bool isSelected = false;

		private BoxCollider boxCollider;
		
		public virtual void CreateSubviews(Vector2 boxSize)
		{
			boxCollider = gameObject.AddComponent<BoxCollider>();
			boxCollider.size = boxSize;
			UIEventListener.Get(gameObject).onClick  = CellBoxColliderDidClick;
		}

		public virtual void SetData(object data){}

		public virtual void DestroySubviews(){}

		void CellBoxColliderDidClick(GameObject obj )
		{
			// Clicks that arrive before a handler is assigned are ignored.
			if(cellDidSelected != null)
			{
				cellDidSelected(obj, cellIndex);
			}
		}

		public virtual void CellDidSelected(GameObject obj){}

	}
