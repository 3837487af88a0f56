/*
 * Holds the chosen shop item; the last awakened handler is the static instance.
 */
using UnityEngine;

public class ShopHandler : MonoBehaviour
{
    public static ShopHandler instance;

    public ShopItem shopItemToUse;

    private void Awake()
    {
        instance = this;
    }
}
