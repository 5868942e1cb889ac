/*
 * Lists the three visual effects an item can use, including None.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public enum ItemEffect { Pulsing, Fade, None };
