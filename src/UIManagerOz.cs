/*
 * Sets SharedInstance to itself on Awake, so the last manager to wake is the one used.
 */
using UnityEngine;

public class UIManagerOz : MonoBehaviour
{
    public static UIManagerOz SharedInstance;
    public UIInGameViewControllerOz inGameVC;
    public UIConfirmDialogOz confirmDialog;

    void Awake()
    {
        SharedInstance = this;
    }
}
