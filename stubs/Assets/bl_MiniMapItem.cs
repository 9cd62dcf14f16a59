// Stand-in for the minimap asset's item (not the asset's code): the object's icon on the minimap,
// which DestroyItem removes. There is no minimap to draw it on.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    public void DestroyItem(bool inmediate)
    {
        Debug.Log("bl_MiniMapItem: icon of " + name + " removed");
        Destroy(this);
    }
}
