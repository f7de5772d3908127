/*
 * Plain data holder for alert button titles and their click callbacks.
 */
using UnityEngine;

public class AlertViewOptions
{
    public string cancelButtonTitle;
    public System.Action cancelButtonDelegate;

    public string okButtonTitle;
    public System.Action okButtonDelegate;
}
