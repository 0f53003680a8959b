/*
 * Callback that GridLayoutController invokes with the new cell size after each grid resize.
 */
using UnityEngine;
using UnityEngine.UI;

public interface LayoutResizeListener {

	void CellResize(Vector2 cellSize);

}
