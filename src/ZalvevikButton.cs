/*
 * Adds an extension method that replaces a button's existing click listeners with one action, so
 * calling it again does not stack handlers added in code.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class ZalvevikButton
{
    public static void ZalvevikAddListener(this Button btn, Action onAction)
    {
        btn.onClick.RemoveAllListeners();
        btn.onClick.AddListener(() =>
        {
            onAction();
        });
    }
}
