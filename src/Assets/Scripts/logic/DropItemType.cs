/*
 * Kinds of dropped item; equip is 1, so money is 2.
 */
using UnityEngine;

public enum DropItemType
{
    equip=1,
    money
}
