/*
 * Holds collected items as one Collectable per type with a count. Pickups carry a Collectables
 * component; when one touches this object's trigger it is destroyed and its count merged into the
 * matching entry or copied into a new one, leaving the pickup's count at zero. Other code checks
 * and spends items through containsCollectable and RemoveCollectable.
 */
using System.Collections.Generic;
using UnityEngine;

public class Collectables : MonoBehaviour
{
    public Collectable col;
}

[System.Serializable]
public class Collectable
{
    public enum collectableType { nails, planks, axe}
    public collectableType type;
    public int count;

    /// <summary>
    /// Copying keeps the list from sharing the pickup's instance, whose count is zeroed afterwards.
    /// </summary>
    public Collectable(Collectable col)
    {
        type = col.type;
        count = col.count;
    }


}

public class Inventory : MonoBehaviour
{
    public List<Collectable> collectables;


    void Start()
    {
        // Replaces any list set in the inspector, so the inventory always starts empty.
        collectables = new List<Collectable>();
    }

    public void RemoveCollectable(Collectable.collectableType type, int amount)
    {
        for(int i = 0; i < collectables.Count; i++)
        {
            if(collectables[i].type == type)
            {
                // Only the first entry of the type is touched; with 3 planks, removing 5 deletes
                // the entry and removing 2 leaves 1. A missing type does nothing.
                if(collectables[i].count <= amount)
                {
                    collectables.Remove(collectables[i]);
                    break;
                }
                else
                {
                    collectables[i].count -= amount;
                    break;
                }
            }
        }
    }

    public bool containsCollectable(Collectable.collectableType type)
    {
        for (int i = 0; i < collectables.Count; i++)
        {
            if (collectables[i].type == type) return true;
        }
        return false;
    }

    public void AddCollectable(Collectable col)
    {
        for(int i = 0; i < collectables.Count; i++)
        {
            if(collectables[i].type == col.type)
            {
                collectables[i].count += col.count;
                col.count = 0;
                return;
            }
        }

        collectables.Add(new Collectable(col));
        col.count = 0;
        
    }

    public void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.GetComponent<Collectables>() != null)
        {
            // Destroy takes effect at the end of the frame, so the component can still be read on
            // the next line.
            Destroy(collision.gameObject);
            AddCollectable(collision.GetComponent<Collectables>().col);
        }
    }
}
