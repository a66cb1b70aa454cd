/*
 * Keeps a list of picked-up items and shows their icons in a fixed row of UI slots, with a cursor
 * marking the chosen slot. Touching a 2D trigger that carries an Item calls AddItem, which hides
 * the item's world object and fills the first empty slot. Pressing E drops the chosen item through
 * RemoveItem, which shows the object again and empties the slot with its icon. R, F and the mouse
 * wheel change the chosen index ItemChoisi, and each Update keeps that index and the cursor's x
 * position within range.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class Inventory : MonoBehaviour
{
    public RectTransform curseur;
    public float curseurX;
    // varaible affichage items
    [SerializeField]
    private GameObject[] imageItemUI;
    Sprite caseVide;
  

    //variable échange items
    [SerializeField]
    private int ItemChoisi;

   
  
    [SerializeField]
    private List<Item> itemList;
    [SerializeField]
    public List<Stack> stack;
    

    public void SetListItem(List<Item> listItem) { itemList = listItem; }

    void Start()
    {
        curseur = GameObject.Find("Curseur").GetComponent<RectTransform>();
        // Puts the cursor at -150, the lowest x that Update allows, so the cursor starts at the
        // leftmost slot.
        curseur.anchoredPosition = new Vector3(-150, curseur.anchoredPosition.y);
    }
    
    
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E)&&itemList.Count != 0)//items ont été lacher
        {
            // Clamps again before indexing, because OnGUI may have moved ItemChoisi out of range
            // since the last Update.
            RemoveItem(itemList[Mathf.Clamp(ItemChoisi, 0, itemList.Count - 1)]);
        }
        if (Input.GetKeyDown(KeyCode.R))//var item change
        {
            ItemChoisi++;
        }
        if (Input.GetKeyDown(KeyCode.F))//var item change
        {
            ItemChoisi--;
        }
        // Keeps the index within the list. With 3 items, an index of 5 clamps to 3 and the next
        // line lowers it to 2. With no items it ends at -1.
        ItemChoisi = Mathf.Clamp(ItemChoisi, 0, itemList.Count);
        if(ItemChoisi == itemList.Count) { ItemChoisi--; }
        // Each wheel step moves the cursor 100 units from -150, giving -50, 50 and 150. This clamp
        // holds any further step at the edge.
        curseurX = Mathf.Clamp(curseur.anchoredPosition.x, -150, 150);
        curseur.anchoredPosition = new Vector3(curseurX, curseur.anchoredPosition.y);
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        Item item = collision.gameObject.GetComponent<Item>();
        if (item != null)
        {
            AddItem(item);
        }
    }
    

    public void AddItem(Item item)
    {
        item.GrabItem();


        itemList.Add(item);
        for (int i = 0; i < imageItemUI.Length; i++)//image item afficher
        {
            // A null texture marks a free slot. If no slot is free, the item is still added to the
            // list but gets no icon.
            if(imageItemUI[i].GetComponent<RawImage>().texture == null)
            {
                imageItemUI[i].GetComponent<RawImage>().texture = item.GetIcone().texture;
                break;
            }            
        }

    }
    public void RemoveItem(Item item) {
        item.DropItem();

        itemList.Remove(item);
        for (int i = 0; i < imageItemUI.Length; i++)
        {
            // This clears the slot showing the dropped item's icon.
            if(imageItemUI[i].GetComponent<RawImage>().texture == item.GetIcone().texture)
            {
                imageItemUI[i].GetComponent<RawImage>().texture = null;
                break;
            }
        }
    }

    private void OnGUI()
    {
        Event e = Event.current;
        if (e.isScrollWheel)
        {
            // Scrolling with a positive delta raises the index and moves the cursor right. A
            // negative delta does the opposite.
            if(e.delta.y > 0)
            {
                ItemChoisi++;
                curseur.anchoredPosition += new Vector2(100,0);
            }
            if (e.delta.y < 0)
            {
                ItemChoisi--;
                curseur.anchoredPosition -= new Vector2(100, 0);
            }

        }
    }
}
