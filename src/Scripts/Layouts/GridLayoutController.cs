/*
 * Fits a grid panel inside its parent: FixedUpdate polls the screen size, and on a change
 * ResizeLayout derives a cell size from the parent's shorter side, applies it to the
 * GridLayoutGroup on this object, sets the panel to exactly the grid's size and notifies
 * registered listeners.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class GridLayoutController : MonoBehaviour {

    /// <summary>
    /// Null at start, so the first FixedUpdate always runs a layout.
    /// </summary>
    private string prevScreenSize;

    private RectTransform gridPanel;

    public int gridWidth = 7;
    public int gridHeight = 7;
    public int sizePortrait = 150;
    public int sizeLandscape = 7;


	private List<LayoutResizeListener> listeners = new List<LayoutResizeListener>();

    // Use this for initialization
    void Awake () {

        gridPanel = (RectTransform)transform;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    void Start()
    {
    }

    void FixedUpdate()
    {
        // We cannot update in Update() because some of the values we get are not updated yet.
        CheckOrientation();
    }

    private void CheckOrientation()
    {
        string screenSize = Screen.width + "x" + Screen.height;
        if (this.prevScreenSize != screenSize)
        {
            this.prevScreenSize = screenSize;
            ResizeLayout();
        }
    }

    public void ResizeLayout()
    {
        float panelWidth = ((RectTransform)gridPanel.parent).rect.width;
        float panelHeight = ((RectTransform)gridPanel.parent).rect.height;
        float minSize = 0f;

        Debug.Log(panelWidth + " " + panelHeight);
        if (panelWidth < panelHeight)
        {
            minSize = panelWidth;
        }
        else
        {
            minSize = panelHeight;
        }


        // Each side is capped at 150: a 700x1200 parent gives 700/7 = 100 and a 700x700 panel; a
        // 1400x1200 parent gives 1200/7 ≈ 171, capped to 150, and a 1050x1050 panel.
        Vector2 cellSize = new Vector2(Mathf.Min(minSize / gridWidth, 150f), Mathf.Min(minSize / gridHeight, 150f));

        GetComponent<GridLayoutGroup>().cellSize = cellSize;

        
		gridPanel.sizeDelta = new Vector2(cellSize.x * gridWidth, cellSize.y * gridHeight);
        Debug.Log(gridPanel.sizeDelta);

		foreach (LayoutResizeListener listener in listeners) {
			listener.CellResize(cellSize);
		}

    }

    /// <summary>
    /// There is no duplicate check, so a listener registered twice hears each resize twice.
    /// </summary>
    public void RegisterListener(LayoutResizeListener listener)
    {
        this.listeners.Add(listener);
    }
}
