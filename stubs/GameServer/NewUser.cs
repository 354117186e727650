// Stand-in for the game backend: a new user, in the profile keys UserProfileManager.ParseUserProfile
// reads, filled from the data model's DefaultUser rows. DefaultUser holds only an Id, so each row's
// Id is "<key>=<value>": "hero=<template>" a hero put in the first deck, an item id and the amount
// given, or a profile key and its value.
using System;
using System.Globalization;
using LitJson;

public static class NewUser
{
    public static JsonData Make(string key, string nickname)
    {
        JsonData user = new JsonData();
        user["key"] = key;
        JsonData p = new JsonData();
        user["profile"] = p;
        int id;
        p["mobageId"] = int.TryParse(key, out id) ? id : Math.Abs(key.GetHashCode());
        p["name"] = string.IsNullOrEmpty(nickname) ? "Player" + key : nickname;
        p["fbId"] = "";
        p["turns"] = int.Parse(UserState.Param("maxHearts"));
        p["lastGetHeartAt"] = Program.Now;
        p["lastCheckTimeStampAchievements"] = 0L;
        p["level"] = 1;
        p["xp"] = 0;
        p["apAmount"] = 0;
        p["freePoints"] = 0;
        p["continueItems"] = 0;
        p["registrationTs"] = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        p["firstPurchase"] = 0;
        p["totalPaid"] = 0;
        p["settings"] = new JsonData();
        p["settings"]["pushNotifications"] = true;
        p["collections"] = new JsonData();
        foreach (string list in new[] { "gachas", "heroes", "decks", "questsProgress", "achievements", "rewards", "trophies", "spells" })
        {
            p[list] = Json.List();
        }
        p["collections"]["heroes"] = Json.List();
        p["collections"]["enemies"] = Json.List();
        foreach (string list in new[] { "inbox", "giftsSent", "dialogsSeen" })
        {
            user[list] = Json.List();
        }
        user["dailyGachas"] = Json.Object();
        user["paidTransactions"] = Json.List();
        user["nextId"] = 0;
        user["tutorialHeroId"] = "";
        user["questInProgress"] = "";
        for (int i = 0; i < Config.Decks; i++)
        {
            JsonData deck = new JsonData();
            deck["_id"] = i.ToString();
            deck["heroes"] = Json.List();
            p["decks"].Add(deck);
        }

        foreach (DefaultUser row in Program.dataModel.DefaultUser)
        {
            string name = row.Id.Substring(0, row.Id.IndexOf('='));
            string value = row.Id.Substring(name.Length + 1);
            if (name == "hero")
            {
                p["decks"][0]["heroes"].Add(UserState.NewHero(user, value)["_id"]);
            }
            else if (Program.dataModel.Items.ContainsKey(name))
            {
                UserState.AddItem(user, name, int.Parse(value, CultureInfo.InvariantCulture));
            }
            else
            {
                int number;
                p[name] = int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out number) ? new JsonData(number) : new JsonData(value);
            }
        }
        // The game sends every deck as five slots, empty ones null, as it saves them.
        foreach (JsonData deck in p["decks"]) while (deck["heroes"].Count < 5) deck["heroes"].Add(null);
        return user;
    }
}
