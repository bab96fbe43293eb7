/*
 * Holds the resurrect menu, which other code reaches through the UI manager.
 */
using UnityEngine;

public class UIInGameViewControllerOz : MonoBehaviour
{
    public UIResurrectMenuOz resurrectMenu2;
}
