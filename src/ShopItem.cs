/*
 * A shop entry whose only data is a sprite renderer field.
 */
using UnityEngine;

public class ShopItem : MonoBehaviour
{
    public SpriteRenderer sprite;
}
