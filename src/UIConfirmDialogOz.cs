/*
 * A yes/no dialog: showing it stores the three labels and makes it visible, and either button
 * hides it and then raises a static event for whatever listeners are subscribed at that moment.
 */
using UnityEngine;

public class UIConfirmDialogOz : MonoBehaviour
{
    public static event System.Action onNegativeResponse;
    public static event System.Action onPositiveResponse;
    public string title, negativeButton, positiveButton;

    public void ShowConfirmDialog(string title, string negativeButton, string positiveButton)
    {
        this.title = title;
        this.negativeButton = negativeButton;
        this.positiveButton = positiveButton;
        gameObject.SetActive(true);
    }

    public void OnNegativeButtonClick()
    {
        // The dialog is hidden before the event fires, so a handler can reopen it.
        gameObject.SetActive(false);
        onNegativeResponse?.Invoke();
    }

    public void OnPositiveButtonClick()
    {
        gameObject.SetActive(false);
        onPositiveResponse?.Invoke();
    }
}
