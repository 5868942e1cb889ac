/*
 * Fades a UI Image by changing its alpha 0.05 per frame: FadeOut raises it until opaque and FadeIn
 * lowers it until transparent.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class Fading : MonoBehaviour
{
    public Image image;

    public void FadeOut()
    {
        StartCoroutine(StartFadingOut());
    }

    public void FadeIn()
    {
        StartCoroutine(StartFadingIn());
    }

    private IEnumerator StartFadingOut()
    {
        yield return new WaitForSeconds(0);

        // WaitForSeconds(0) yields about one frame, and each step starts a fresh coroutine, so
        // alpha 0 reaches 1 in 20 frames.
        image.color = new Color(image.color.r, image.color.g, image.color.b, image.color.a + 0.05f);

        if(image.color.a < 1f)
        {
            StartCoroutine(StartFadingOut());
        }
    }

    private IEnumerator StartFadingIn()
    {
        yield return new WaitForSeconds(0);

        image.color = new Color(image.color.r, image.color.g, image.color.b, image.color.a - 0.05f);

        if (image.color.a > 0f)
        {
            StartCoroutine(StartFadingIn());
        }
    }
}
