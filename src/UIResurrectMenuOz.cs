/*
 * Closes the resurrect menu by deactivating its GameObject.
 */
using UnityEngine;

public class UIResurrectMenuOz : MonoBehaviour
{
    public void OnResurrect()
    {
        gameObject.SetActive(false);
    }
}
