using UnityEngine;

/// <summary>
/// Each handler opens its fixed store page through Application.OpenURL.
/// </summary>
public class promoScript : MonoBehaviour
{
    string _str1 = "https://play.google.com/store/apps/details?id=com.example.promo1";
    string _str2 = "https://play.google.com/store/apps/details?id=com.example.promo2";

    public void _OnClickPromo1()
    {
        Application.OpenURL(_str1);
    }

    public void _OnClickPromo2()
    {
        Application.OpenURL(_str2);
    }
}
