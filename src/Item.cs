/*
 * Controls an item's world object: GrabItem hides it on pickup, and DropItem puts it back beside
 * the object named "Player", found in Start.
 */
using UnityEngine;


public class Item : MonoBehaviour
{
    private int id;
    [SerializeField]
    string nom = "NIY";
    [SerializeField]
    string description = "NIY";
    [SerializeField]
    ItemType type = ItemType.OTHER;
    [SerializeField]
    GameObject prefabs;
    [SerializeField]
    Sprite icone;
    public GameObject player;

    //methode pour l'access aux sprites dans sa classe  
    public Sprite GetIcone() => icone;

    public void GrabItem() => gameObject.SetActive(false);

    public void DropItem()
    {
        // Places the dropped item 1.35 units to the right of the player before showing it.
        gameObject.transform.position = player.transform.position + new Vector3(1.35f, 0, 0);
        gameObject.SetActive(true);
    }
    private void Start()
    {
        player = GameObject.Find("Player");
    }
    void Update()
    {
        
    }
}
