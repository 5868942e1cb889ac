/*
 * Two public button handlers, each opening a fixed store page through Application.OpenURL.
 */
using UnityEngine;

public class promoScript : MonoBehaviour
{
    string promo1Link = "https://play.google.com/store/apps/details?id=com.example.promo1";
    string promo2Link = "https://play.google.com/store/apps/details?id=com.example.promo2";

    public void _OnClickPromo1()
    {
        Application.OpenURL(promo1Link);
    }

    public void _OnClickPromo2()
    {
        Application.OpenURL(promo2Link);
    }
}
