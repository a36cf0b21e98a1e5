/*
 * Lays items out left to right in rows of columnCount, each row below the previous; a columnCount
 * of 0 puts every item in one horizontal line. For example, with columnCount 3, the default sizes
 * and space 10, item 4 goes to x 160, y −210.
 */
using UnityEngine;
using System.Collections.Generic;

public class SimpleGrid : MonoBehaviour
{
	[SerializeField] int columnCount;
	[SerializeField] int itemWidth = 100;
	[SerializeField] int itemHeight = 200;

	private List<Transform> items;

    public void ArrangeItems(List<Transform> items, int space)
    {
        for (int i = 0; i < items.Count; i++)
        {
            int col;
            int row;

            if (columnCount == 0)
            {
                col = 0;
                row = i;
            }
            else
            {
                col = i / columnCount;
                row = i % columnCount;
            }

            items[i].localPosition = new Vector3(
                row * (itemWidth + space) + itemWidth / 2f,
                -(col * (itemHeight + space)),
                0);
        }
    }
}
