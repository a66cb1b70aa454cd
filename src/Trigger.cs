using UnityEngine;

/// <summary>
/// The zone around a structure: isIn is true while the player is inside its trigger box.
/// </summary>
public class Trigger : MonoBehaviour
{
    public bool isIn;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            isIn = true;
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.CompareTag("Player"))
        {
            isIn = false;
        }
    }
}
