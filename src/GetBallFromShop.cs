using UnityEngine;

/// <summary>
/// Polls the shop every frame, so a new choice shows within one frame; while no ShopHandler or
/// chosen item exists, the ball keeps its current sprite.
/// </summary>
public class GetBallFromShop : MonoBehaviour
{
    /// <summary>
    /// The sprite to used to display the ball.
    /// </summary>
    public SpriteRenderer sprite;

    /// <summary>
    /// Standard Start function.
    /// </summary>
    void Start()
    {
        
    }

    /// <summary>
    /// Standard update function. Runs every frame.
    /// </summary>
    void Update()
    {
        //Check if there is a ShopHandler and a chosen ball.
        if (ShopHandler.instance != null && ShopHandler.instance.shopItemToUse != null)
        {
            //Check if this balls sprite sprite is different from the chosen balls.
            if(sprite.sprite != ShopHandler.instance.shopItemToUse.sprite.sprite)
            {
                //Change the sprite to the chosen ball.
                sprite.sprite = ShopHandler.instance.shopItemToUse.sprite.sprite;
            }
        }
    }
}
