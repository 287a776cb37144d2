/*
 * Holds a single BoolEvent instance for listeners to subscribe to.
 */
using UnityEngine;

public class ContactModel
{

    public BoolEvent GetDataContactEvent = new BoolEvent();


}
