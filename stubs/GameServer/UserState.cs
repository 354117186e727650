// Stand-in for the game backend: changes to a user's profile by the data model's rules (items held,
// heroes drawn from gacha packs, xp and levels, hearts refilled over time).
using System;
using System.Collections.Generic;
using LitJson;

public static class UserState
{
    static readonly Random random = new Random();

    static DataModel dm { get { return Program.dataModel; } }

    public static string Param(string name)
    {
        return dm.GameParameters[name].Value;
    }

    // Item ids are the data model's Items keys; each names the profile value it adds to.
    public static int Balance(JsonData user, string itemId)
    {
        JsonData p = user["profile"];
        switch (itemId)
        {
            case Config.ItemAp: return Json.Int(p["apAmount"]);
            case Config.ItemHeart: return Json.Int(p["turns"]);
            case Config.ItemContinue: return Json.Int(p["continueItems"]);
            case Config.ItemGachaCoin: return Json.Int(Json.Find(p["gachas"], "_id", Config.RegularGacha)["amount"]);
        }
        if (dm.Spells.ContainsKey(itemId))
        {
            JsonData spell = Json.Find(p["spells"], "spellId", itemId);
            return spell == null ? 0 : Json.Int(spell["amount"]);
        }
        throw new ArgumentException("Not a countable item: " + itemId);
    }

    public static void AddItem(JsonData user, string itemId, int amount)
    {
        JsonData p = user["profile"];
        switch (itemId)
        {
            case Config.ItemAp: p["apAmount"] = Json.Int(p["apAmount"]) + amount; return;
            case Config.ItemContinue: p["continueItems"] = Json.Int(p["continueItems"]) + amount; return;
            case Config.ItemXp: AddXp(user, amount); return;
            case Config.ItemHeart:
                RefillHearts(user);
                p["turns"] = Math.Min(int.Parse(Param("maxHearts")), Json.Int(p["turns"]) + amount);
                return;
            case Config.ItemGachaCoin:
            case Config.ItemHeroCoin: AddGachaCoins(user, Config.RegularGacha, amount); return;
        }
        if (dm.Heroes.ContainsKey(itemId))
        {
            for (int i = 0; i < amount; i++) NewHero(user, itemId);
            return;
        }
        JsonData spell = Json.Find(p["spells"], "spellId", itemId);
        if (spell == null)
        {
            spell = new JsonData();
            spell["spellId"] = itemId;
            spell["amount"] = 0;
            p["spells"].Add(spell);
        }
        spell["amount"] = Json.Int(spell["amount"]) + amount;
    }

    public static void AddGachaCoins(JsonData user, string gachaId, int amount)
    {
        JsonData coins = Json.Find(user["profile"]["gachas"], "_id", gachaId);
        if (coins == null)
        {
            coins = new JsonData();
            coins["_id"] = gachaId;
            coins["amount"] = 0;
            user["profile"]["gachas"].Add(coins);
        }
        coins["amount"] = Math.Max(0, Json.Int(coins["amount"]) + amount);
    }

    public static JsonData NewHero(JsonData user, string templateId)
    {
        Hero template = dm.Heroes[templateId];
        int next = Json.Int(user["nextId"]) + 1;
        user["nextId"] = next;
        JsonData hero = new JsonData();
        hero["_id"] = "hero" + next;
        hero["templateId"] = templateId;
        hero["assetName"] = template.AssetName;
        hero["hp"] = template.Hp;
        double[] stats = Config.HeroCardStats[templateId];
        hero["attackDamage"] = stats[0];
        hero["attackSpeed"] = stats[1];
        hero["range"] = stats[2];
        hero["criticalDamage"] = stats[3];
        hero["xp"] = 0;
        hero["level"] = 0;
        hero["salePrice"] = (int)(template.BasePrice * float.Parse(Param("sellPriceFactor"), System.Globalization.CultureInfo.InvariantCulture));
        hero["baseStatsLevel"] = Json.Object();
        foreach (string statId in dm.Stats.Keys)
        {
            string upgradeId = statId + "-R" + template.RarityId + "-L0";
            if (dm.HeroesStatsUpgrades.ContainsKey(upgradeId)) hero["baseStatsLevel"][statId] = upgradeId;
        }
        user["profile"]["heroes"].Add(hero);
        AddToCollection(user, "heroes", templateId, false);
        return hero;
    }

    public static void AddToCollection(JsonData user, string subCollection, string templateId, bool viewed)
    {
        JsonData list = user["profile"]["collections"][subCollection];
        JsonData record = Json.Find(list, "_id", templateId);
        if (record == null)
        {
            record = new JsonData();
            record["_id"] = templateId;
            record["viewed"] = viewed;
            list.Add(record);
        }
        else if (viewed)
        {
            record["viewed"] = true;
        }
    }

    // A hero template drawn by the pack's rates (weights).
    public static string Draw(string packId)
    {
        List<FreeGachaPackContent> contents = dm.FreeGachaPacks[packId].Contents;
        int total = 0;
        foreach (FreeGachaPackContent c in contents) total += c.Rate;
        int roll = random.Next(total);
        foreach (FreeGachaPackContent c in contents)
        {
            roll -= c.Rate;
            if (roll < 0) return c.TemplateId;
        }
        return contents[contents.Count - 1].TemplateId;
    }

    public static T Pick<T>(List<T> list)
    {
        return list[random.Next(list.Count)];
    }

    public static float Chance()
    {
        return (float)random.NextDouble();
    }

    // User level N lasts until UserLevels[N-1].Xp.
    public static void AddXp(JsonData user, int amount)
    {
        JsonData p = user["profile"];
        int xp = Json.Int(p["xp"]) + amount;
        int level = 1;
        while (dm.UserLevels.ContainsKey((level - 1).ToString()) && dm.UserLevels.ContainsKey(level.ToString()) && xp >= dm.UserLevels[(level - 1).ToString()].Xp)
        {
            level++;
        }
        p["xp"] = xp;
        p["level"] = Math.Max(level, Json.Int(p["level"]));
    }

    // A hero's level is the last "l<n>" threshold of its rarity's progression that its xp reached.
    public static void AddHeroXp(JsonData hero, int amount)
    {
        int xp = Json.Int(hero["xp"]) + amount;
        Hero template = dm.Heroes[(string)hero["templateId"]];
        Dictionary<string, int> thresholds = dm.HeroProgressions[template.RarityId].Level;
        int level = 0;
        while (thresholds.ContainsKey("l" + (level + 1)) && xp >= thresholds["l" + (level + 1)] && template.EvoCost.ContainsKey((level + 1).ToString()) && template.EvoCost[(level + 1).ToString()] > 0)
        {
            level++;
        }
        hero["xp"] = xp;
        hero["level"] = level;
    }

    // Hearts come back one per heartRefillInterval, up to maxHearts.
    public static void RefillHearts(JsonData user)
    {
        JsonData p = user["profile"];
        long interval = long.Parse(Param("heartRefillInterval"));
        int max = int.Parse(Param("maxHearts"));
        long now = Program.Now;
        int turns = Json.Int(p["turns"]);
        if (turns >= max)
        {
            p["lastGetHeartAt"] = now;
            return;
        }
        long last = Json.Long(p["lastGetHeartAt"]);
        int refills = (int)Math.Min(max - turns, (now - last) / interval);
        p["turns"] = turns + refills;
        p["lastGetHeartAt"] = turns + refills >= max ? now : last + refills * interval;
    }
}
