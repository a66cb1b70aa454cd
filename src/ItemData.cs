/*
 * Empty component: its Start and Update have no effect.
 */
using UnityEngine;

public class ItemData : MonoBehaviour
{
    void Start()
    {
        
    }

    
    void Update()
    {
        
    }
}
