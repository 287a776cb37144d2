/*
 * Holds a reference to the top bar's expandable button group.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class NewTopBar : MonoBehaviour
{
    public NewTopBarButtons NewTopBarButtons;
}
