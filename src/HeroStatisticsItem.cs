/*
 * Shows a hero's damage number and animates a bar to its share of the highest damage; the bar
 * stays empty when either value is zero or below.
 */
using UnityEngine;

public class HeroStatisticsItem : Repeater 
{
    public UISlider barHurt;
    public UILabel txtHurt;

    public void UpdateContent(int hurt, int maxHurt)
    {
        txtHurt.text = hurt.ToString();

        barHurt.value = 0;

        if (hurt > 0 && maxHurt > 0)
        {
            Pool.GetComponent<SmoothSlider>(barHurt).Do((float)hurt / (float)maxHurt, 1, null);
        }
    }
}
