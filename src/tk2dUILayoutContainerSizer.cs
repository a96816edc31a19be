using UnityEngine;

/// <summary>
/// A simple sizer container - all the items in this container get sized
/// such that they fit perfectly in the container's size (lengthwise).
/// Fixed size items keep their size, items with a fill percentage take that share
/// of the available length, and the rest is split by size proportion, such that the
/// sum of all the sizes is equal to that of the container. (minus the layout margins and spacing)
/// </summary>
[AddComponentMenu("2D Toolkit/UI/Core/tk2dUILayoutContainerSizer")]
public class tk2dUILayoutContainerSizer : tk2dUILayoutContainer
{
	public bool horizontal = false;
	public float spacing = 0.0f; 
	public bool expand = true;
	public Vector2 margin = Vector2.zero;
	
	/// <summary>
	/// Lays children out along one axis in container-local space: fixed items keep their length,
	/// percentage items take their share, and proportional items split what is left.
	/// </summary>
	protected override void DoChildLayout() {
		int itemCount = layoutItems.Count;
		// With no children nothing is laid out and innerSize keeps its previous value.
		if (itemCount == 0) return;
		float width = (bMax.x - bMin.x) - margin.x * 2.0f;
		float height = (bMax.y - bMin.y) - margin.y * 2.0f;
		// Length left after both margins and the gaps between items. For example, width 100,
		// margin.x 5 and three items with spacing 5 give 100 - 10 - 10 = 80.
		float available = (horizontal ? width : height) - spacing * (itemCount - 1);
		float availablePercentage = 1.0f;
		float totalAvailable = available;
		float totalProportions = 0;
		float[] lengths = new float[itemCount];
		for (int i = 0; i < itemCount; ++i) {
			tk2dUILayoutItem item = layoutItems[i];
			if (item.fixedSize) {
				lengths[i] = (horizontal) ? (item.layout.bMax.x - item.layout.bMin.x) : (item.layout.bMax.y - item.layout.bMin.y );
				totalAvailable -= lengths[i];
			}
			else if(item.fillPercentage > 0.0f) 
			{
				// The percentage applies to the share not yet claimed, not to the whole. Two items
				// at 50% get 0.5 and then 0.25 of available.
				float percentageAmount = availablePercentage * (item.fillPercentage/100.0f);
				// Measured against available, which fixed-size items have not reduced, so the base
				// for percentages does not depend on fixed items.
				lengths[i] = available * percentageAmount;
				totalAvailable -= lengths[i];
				availablePercentage -= percentageAmount;
			}
			else {
				// Items that are neither fixed nor percentage are sized in the second pass from
				// whatever the first pass left.
				totalProportions += item.sizeProportion;
			}
		}
		for (int i = 0; i < itemCount; ++i) {
			tk2dUILayoutItem item = layoutItems[i];
			if (!item.fixedSize && item.fillPercentage <= 0.0f) {
				// For example, 40 left over with proportions 1 and 3 gives lengths of 10 and 30.
				lengths[i] = totalAvailable * item.sizeProportion / totalProportions;
			}
		}
		
		Vector3 bmin = Vector3.zero, bmax = Vector3.zero;
		float position = 0.0f;
		// bmin and bmax are built in this container's local space, and this matrix takes them to
		// world space for SetBounds.
		Matrix4x4 worldToContainer = this.transform.localToWorldMatrix;
		
		if (horizontal) {
			// innerSize starts as margins plus gaps on the layout axis, and each item's length is
			// added in the loop below.
			innerSize = new Vector2( 2 * margin.x + spacing * (itemCount - 1), bMax.y - bMin.y );
		}
		else {
			innerSize = new Vector2( bMax.x - bMin.x, 2 * margin.y + spacing * (itemCount - 1) );
		}
		for (int i = 0; i < itemCount; ++i) {
			tk2dUILayoutItem item = layoutItems[i];
			// This is read only when expand is off, to keep the item's own extent across the
			// layout axis.
			Matrix4x4 itemToContainer = this.transform.worldToLocalMatrix * item.gameObj.transform.localToWorldMatrix;
			if (horizontal) {
				if (expand) {
					bmin.y = bMin.y + margin.y;
					bmax.y = bMax.y - margin.y;
				}
				else {
					bmin.y = itemToContainer.MultiplyPoint(item.layout.bMin).y;
					bmax.y = itemToContainer.MultiplyPoint(item.layout.bMax).y;
				}
				// Horizontal layouts run left to right from the left margin.
				bmin.x = bMin.x + margin.x + position;
				bmax.x = bmin.x + lengths[i];
			}
			else {
				if (expand) {
					bmin.x = bMin.x + margin.x;
					bmax.x = bMax.x - margin.x;
				}
				else {
					bmin.x = itemToContainer.MultiplyPoint(item.layout.bMin).x;
					bmax.x = itemToContainer.MultiplyPoint(item.layout.bMax).x;
				}
				// Vertical layouts run top to bottom, so position is measured down from the top
				// margin.
				bmax.y = (bMax.y - margin.y) - position;
				bmin.y = bmax.y - lengths[i];
			}
			item.layout.SetBounds( worldToContainer.MultiplyPoint(bmin), worldToContainer.MultiplyPoint(bmax) );
			position += lengths[i] + spacing;
			if (horizontal) {
				innerSize.x += lengths[i];
			}
			else {
				innerSize.y += lengths[i];
			}
		}
	}
}
