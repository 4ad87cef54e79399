/*
 * Ends a drag: casts a ray from a screen point, hands this item to the "interact" or "envInteract"
 * object it hits, then destroys itself.
 */
using System;
using UnityEngine;

[System.Serializable]
public class COD_DragItem : MonoBehaviour
{
    public string itemName;
    public int itemIndex;
    private Ray ray;
    private RaycastHit hit;

    public COD_DragItem()
    {
    }

    public void Release(Vector2 pos)
    {
        ray = Camera.main.ScreenPointToRay(pos);
        if (Physics.Raycast(ray, out hit))
        {
            Transform target = hit.collider.transform;
            if (target.collider.transform.tag == "interact" || target.collider.transform.tag == "envInteract")
            {
                target.SendMessage("Receive", this, SendMessageOptions.DontRequireReceiver);
            }
        }
        // Destruction happens whether or not anything was hit, so dropping on empty space simply
        // discards the dragged item.
        Destroy(gameObject);
    }

    public void Abort()
    {
        Destroy(gameObject);
    }
}
