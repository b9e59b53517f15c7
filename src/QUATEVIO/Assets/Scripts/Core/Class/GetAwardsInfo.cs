/*
 * Picks an award's background, circle and mark colours: 1 gives bright opaque gold, any other
 * value dimmer translucent gold.
 */
using UnityEngine;

public class GetAwardsInfo
{
    public AwardsColor GetColor(int _onAwards)
    {
        AwardsColor color = new AwardsColor();

        if(_onAwards == 1)
        {
            color.bgColor = new Color32(203,172,0,255);
            color.circleColor = new Color32(255,216,0,255);
            color.markColor =  new Color32(255,216,0,255);
        }
        else
        {
            // Alpha 100 of 255 leaves these colours roughly 40 percent opaque.
            color.bgColor = new Color32(98,81,0,100);
            color.circleColor = new Color32(120,100,0,100);
            color.markColor = new Color32(120,100,0,100);
        }
        return color;
    }
}
