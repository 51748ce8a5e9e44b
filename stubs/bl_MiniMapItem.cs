// Stand-in for the minimap asset's icon component: there is no minimap here, so taking the item off it
// destroys the component.
using UnityEngine;

public class bl_MiniMapItem : MonoBehaviour
{
    public void DestroyItem(bool immediate) => Destroy(this);
}
