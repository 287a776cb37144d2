/*
 * Holds one contact's profile, built from a GameSparks GSData by Parse, and reports whether the
 * object is more than 30 seconds old.
 */
using UnityEngine;
using System;
using GameSparks.Core;

public class ContactData
{

    public string id;

    public string name;


    public string avatarURL;


    public string countryCode;


    public int like;


    public int age;


    public int gender;


    public int faceSetting;

    public string about;

    public DateTime lastTime;

    public bool isReport;

    public string[] avatarMiniURL;

    public int coin;
    public bool isOnline;
    /// <summary>
    /// Set when the object is created; checkToUpdate measures age from this.
    /// </summary>
    DateTime lastTimeToUpdate = DateTime.Now;
    public int[] interestings;

    /// <summary>
    /// Reads coin from the "gem" key and name from "displayName"; lastTime, faceSetting, isReport
    /// and avatarMiniURL keep their defaults.
    /// </summary>
    public static ContactData Parse(GSData gSData)
    {
        ContactData con = new ContactData();
        con.id = gSData.GetString("id");
        con.coin = (int)gSData.GetInt("gem");
        con.like = (int)gSData.GetInt("like");
        con.countryCode = gSData.GetString("country");
        con.avatarURL = gSData.GetString("avatarURL");
        con.about = gSData.GetString("about");
        con.isOnline = (bool)gSData.GetBoolean("isOnline");
        con.name = gSData.GetString("displayName");
        con.age = (int)gSData.GetInt("age");
        con.gender = (int)gSData.GetInt("gender");
        con.interestings = gSData.GetIntList("interesting").ToArray();
        return con;
    }

    public bool checkToUpdate()
    {
        // Strictly more than 30 seconds: 30.0 gives false, 30.5 gives true.
        double total = (DateTime.Now - lastTimeToUpdate).TotalSeconds;
        if (total > 30)
        {
            return true;
        }
        return false;
    }
}
