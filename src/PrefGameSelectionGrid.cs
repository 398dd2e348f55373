/*
 * Builds a grid of items instantiated from m_PrefabItem under this object and keeps them in a list
 * whose order gives their row-major positions. Callers add items, look them up by index or by
 * column and row, and resize the grid to fit a number of columns and rows. On destroy, it detaches
 * and destroys each item still alive.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PrefGameSelectionGrid : MonoBehaviour
{
	// Use this for initialization
	void Awake ()
    {
        // Created in Awake, so other objects can call AddItem from their own Start.
        m_listItems = new List<GameObject>();
    }

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
    {}
    
    void OnDestroy()
    {
        if (m_listItems != null )
        {
            foreach( GameObject goChild in m_listItems)
            {
                 if(goChild != null)
                {
                    // Detached first so the item leaves this hierarchy at once, since Destroy only
                    // takes effect at the end of the frame.
                    goChild.transform.parent = null;
                    Destroy(goChild.gameObject);
                }
            }
            m_listItems.Clear();
        }
    }
    
    public GameObject AddItem()
    {
        GameObject goItem = Instantiate(m_PrefabItem);

        if (goItem == null)
            Log.Msg("button is null");

        m_listItems.Add(goItem);
        // Passing false keeps the prefab's local values rather than its world position, so the
        // layout group can place the item.
        goItem.transform.SetParent(this.gameObject.transform, false);
        goItem.GetComponent<RectTransform>().localScale = new Vector3(1f, 1f, 1f);

        return goItem;
    }
    
    public int GetItenCount()
    {
        return m_listItems.Count;
    }
    
    public List<GameObject> GetButtonList()
    {
        return m_listItems;
    }

    public GameObject GetGridObject()
    {
        return this.gameObject;
    }
    
    public int GetButtonCount()
    {
        return m_listItems.Count;
    }

    public PrefGameSelectionItem GetItem(int i)
    {
        return m_listItems[i].GetComponent<PrefGameSelectionItem>();
    }
    
    public PrefGameSelectionItem GetItem(int iGridWidth, int iX, int iY)
    {
        // Row-major order: with width 4, column 1 of row 2 is index 2*4+1 = 9.
        return m_listItems[(iY * iGridWidth) + iX].GetComponent<PrefGameSelectionItem>();
    }
    
    public GameObject GetItemObject(int i)
    {
        return m_listItems[i];
    }

    public GameObject GetItemObject(int iGridWidth, int iX, int iY)
    {
        return m_listItems[(iY * iGridWidth) + iX];
    }

    public void UpdateGridSizeAndPos(int iGridWidth, int iGridHeight)
    {
        // For example, a cell of 100 plus spacing of 10 over 3 columns gives 330, trailing spacing
        // included.
        float fSizeX    = (this.gameObject.GetComponent<GridLayoutGroup>().cellSize.x + this.gameObject.GetComponent<GridLayoutGroup>().spacing.x) * iGridWidth;
        float fSizeY    = (this.gameObject.GetComponent<GridLayoutGroup>().cellSize.y + this.gameObject.GetComponent<GridLayoutGroup>().spacing.y) * iGridHeight;

        this.gameObject.GetComponent<RectTransform>().sizeDelta = new Vector2(fSizeX, fSizeY);
    }

    public GameObject m_PrefabItem;
    List<GameObject> m_listItems;
}
