/*
 * Button handler for one word row: it destroys the row object, then asks the scene's
 * DeleteItemManager to remove that record and renumber the rest.
 */
using UnityEngine;

public class DeleteItem : MonoBehaviour {
    public GameObject Item;
    public ItemLoading itemLoading;

    public void Delete(){
        Destroy(Item);
        GameObject.Find("DeleteItemManager").GetComponent<DeleteItemManager>().Delete(itemLoading.Number);
    }
}
