/*
 * Lists the five item categories, with OTHER for anything else.
 */
using UnityEngine;

public enum ItemType
{
    WEAPON,
    ARMOR,
    SPELL,
    POTION,
    OTHER
}
