/*
 * Caches ContactData per player id in a process-wide instance and fills it from the GetContactInfo
 * server event. GetContact answers from the cache first and asks the server when the entry is
 * missing or checkToUpdate says so, calling back at most once. GetContactArray runs one GetContact
 * per id and joins the answers, and FindIdContactByName filters that joined list by name.
 */
using Facebook.Unity;
using GameSparks.Api.Messages;
using GameSparks.Api.Requests;
using System;
using System.Collections.Generic;
using UnityEngine;

public class ContactStorage
{

    /// <summary>
    /// Keyed by player id; entries are only added or replaced, never removed, and a failed fetch
    /// leaves an older entry in place.
    /// </summary>
    private Dictionary<string, ContactData> _contacts = new Dictionary<string, ContactData>();
    public static ContactStorage Instance = new ContactStorage();

    public ContactStorage()
    {
    }

    public void GetContact(string id, Action<ContactData> callback)
    {
        // sendCallback keeps the caller's callback to one call: a cached hit answers right away
        // and the later server reply only updates the cache. With a null callback cachedContact
        // stays null, so the server is always asked.
        bool sendCallback = false;
        ContactData cachedContact = null;
        if (_contacts.ContainsKey(id))
        {
            if (callback != null&&!sendCallback)
            {
                sendCallback = true;
                cachedContact=_contacts[id];
                callback(cachedContact);
            }
        }
        if (cachedContact == null || cachedContact.checkToUpdate())
        {
            GetContactDiscover(id, (contact) =>
            {
                if (contact != null)
                {
                    if (_contacts.ContainsKey(id))
                    {
                        _contacts[id] = contact;
                    }
                    else
                    {
                        _contacts.Add(id, contact);
                    }

                    if (callback != null&&!sendCallback)
                    {
                        sendCallback = true;
                        callback(_contacts[id]);
                    }
                }
                else
                {
                    if (callback != null&&!sendCallback)
                    {
                        sendCallback = true;
                        callback(null);
                    }

                }

            });
        }
    }

    private void GetContactDiscover(string id, Action<ContactData> callback)
    {
        new GameSparks.Api.Requests.LogEventRequest_GetContactInfo()
             .Set_target_id(id)
             .Send((response) =>
             {
                 if (!response.HasErrors)
                 {
                     ContactData contact = ContactData.Parse(response.ScriptData);

                    if (callback != null)
                     {
                         callback(contact);
                     }
                 }
                 else
                 {
                     if (callback != null)
                     {
                         callback(null);
                     }
                 }
             });
    }

    public void FindIdContactByName(List<string> contacts, string name, Action<List<string>> callback)
    {
        GetContactArray(contacts, (resultContacts) =>
        {
            List<string> ids = new List<string>();
            foreach (ContactData contact in resultContacts)
            {
                // Case-insensitive substring match via ToLower on both sides; an empty name
                // matches every contact.
                if (contact.name.ToLower().Contains(name.ToLower()))
                {
                    ids.Add(contact.id);
                }
            }

            if (callback != null)
            {
                callback(ids);
            }
        });
    }

    private void GetContactArray(List<string> contacts, Action<List<ContactData>> callback)
    {
        List<ContactData> contactList = new List<ContactData>();

        // count starts at the number of ids and drops once per answer, including null answers that
        // add nothing, and the join fires at zero. Example: three ids, two cached, count goes 3 to
        // 2 to 1 during the loop and to 0 when the third reply arrives. Result order follows
        // answer order, not input order.
        int count = contacts.Count;
        bool isCallback = false;
        foreach (string id in contacts)
        {
            GetContact(id, (contactData) =>
            {
                count--;

                if (contactData != null)
                {
                    contactList.Add(contactData);
                }

                if (count <= 0 && callback != null && !isCallback)
                {
                    isCallback = true;
                    callback(contactList);
                }
            });
        }

        // Only an empty id list reaches here with the join not yet sent; isCallback stops a second
        // call when every answer came synchronously from the cache.
        if (count <= 0 && callback != null && !isCallback)
        {
            isCallback = true;
            callback(contactList);
        }
    }
}
