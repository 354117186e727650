// Stand-in for the game backend: the game's calls, each applied to the signed-in user's state; a
// call the state does not allow is refused with an error the game shows (its generic error popup).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using LitJson;

public static class Endpoints
{
    static DataModel dm { get { return Program.dataModel; } }

    public static JsonData Run(string path, Call call)
    {
        JsonData user = call.user;
        JsonData p = user["profile"];
        switch (path)
        {
            case "/user/consumeContinueItem": return Spend(user, Config.ItemContinue);
            case "/user/useSpellItem": return Spend(user, call.Field("spellId"));
            case "/hero/sell": return SellHero(user, call.Field("heroId"));
            case "/quest/begin": return QuestBegin(user, call.Field("questId"));
            case "/quest/end": return QuestEnd(call);
            case "/gacha/free": return GachaFree(user);
            case "/gacha/tutorial": return GachaTutorial(user);
            case "/gacha/checkTimestamp": return CheckTimestamp(user);
            case "/gacha/makeADailyGacha": return DailyGacha(user, call.Field("dailyGachaType"));
            case "/user/nextStepTutorial": return Step(user, "tutorialStep", call.Field("stepState"));
            case "/user/nextStepPostTutorial": return Step(user, "postTutorialStep", call.Field("stepState"));
            case "/user/gachaNextStepPostTutorial": return Step(user, "gachaPostTutorialStep", call.Field("stepState"));
            case "/bank/completeIAP": return CompleteIAP(user, call.Field("transactionId"));
            case "/buy/item": return BuyItem(user, call.Field("itemPackId"));
            case "/deck/update": return UpdateDecks(call);
            case "/hero/assignAP": return AssignAP(user, call.Field("heroId"), call.Field("heroStatUpgradeId"));
            case "/user/saveSettings":
                p["settings"]["pushNotifications"] = call.Field("pushNotifications") == "true";
                return Program.Success(user);
            case "/user/setFacebookId":
                JsonData owner = Program.store.UserOfFacebookId(call.Field("facebookId"));
                if (owner != null && owner != user) return Refuse("This Facebook account belongs to another user");
                p["fbId"] = call.Field("facebookId");
                return Program.Success(user);
            case "/user/checkFacebookId":
                JsonData linked = Program.store.UserOfFacebookId(call.Field("facebookId"));
                JsonData check = Program.Success(user);
                check["isLogged"] = linked == null || linked == user;
                return check;
            case "/social/sendMessage":
                foreach (string fbId in call.Array("friendsFbIdArray")) SendMessage(user, fbId, call.Field("requestType"));
                return Program.Success(user);
            case "/social/acceptInboxRequest": return AcceptMessages(user, call.Array("acceptedRequestIdArray"), call.Field("messageType"));
            case "/social/deleteMessage":
                foreach (string id in call.Array("messageToBeDeleted")) TakeMessage(user, id);
                return Program.Success(user);
            case "/social/getInbox":
                JsonData inbox = Program.Success(user);
                inbox["inbox"] = user["inbox"];
                return inbox;
            case "/social/blackListGift": return BlackList(user);
            case "/user/friendsProgress": return FriendsProgress(user, call.Array("facebookIds"));
            case "/user/markCollectionAsViewed":
            case "/user/addCharactersToCollection":
                foreach (string id in call.Array("templateIds"))
                {
                    if (id.Length > 0) UserState.AddToCollection(user, call.Field("subCollection"), id, path == "/user/markCollectionAsViewed");
                }
                return Program.Success(user);
            case "/achievement/setTimeStampAchievement":
                p["lastCheckTimeStampAchievements"] = Program.Now;
                return Program.Success(user);
            case "/achievement/addNewAchievement": return AddAchievements(user, call.Field("achievementsInformation") ?? "");
            case "/dialog/checkDialogAndSave":
                string dialog = call.Field("questId") + "/" + call.Field("dialogType");
                JsonData shown = Program.Success(user);
                // A quest's "completed" dialog waits for the quest's first win.
                shown["showDialogs"] = Json.Find(user["dialogsSeen"], "_id", dialog) == null && (call.Field("dialogType") != "questCompleted" || Json.Find(p["questsProgress"], "_id", call.Field("questId")) != null);
                if ((bool)shown["showDialogs"]) user["dialogsSeen"].Add(Record(dialog));
                return shown;
            case "/debug/giveGachas":
                UserState.AddGachaCoins(user, Config.RegularGacha, int.Parse(call.Field("amount")));
                return Program.Success(user);
            case "/debug/setGachas":
                p["gachas"] = Json.List();
                UserState.AddGachaCoins(user, Config.RegularGacha, int.Parse(call.Field("amount")));
                return Program.Success(user);
            case "/debug/removeUser":
                Program.store.Remove(user);
                return Program.Success();
        }
        return Refuse("Unknown call " + path);
    }

    static JsonData Refuse(string message)
    {
        return Program.Error("UNKNOWN", message);
    }

    static JsonData Record(string id)
    {
        JsonData record = new JsonData();
        record["_id"] = id;
        return record;
    }

    static JsonData Spend(JsonData user, string itemId)
    {
        if (itemId == null || !dm.Items.ContainsKey(itemId) || UserState.Balance(user, itemId) < 1) return Refuse("Nothing to use: " + itemId);
        UserState.AddItem(user, itemId, -1);
        return Program.Success(user);
    }

    static JsonData SellHero(JsonData user, string heroId)
    {
        JsonData heroes = user["profile"]["heroes"];
        JsonData hero = Json.Find(heroes, "_id", heroId);
        if (hero == null || heroes.Count <= int.Parse(UserState.Param("minHereosForSelling"))) return Refuse("Cannot sell hero " + heroId);
        Json.RemoveAt(heroes, ((System.Collections.IList)heroes).IndexOf(hero));
        JsonData decks = user["profile"]["decks"];
        for (int i = 0; i < decks.Count; i++)
        {
            JsonData kept = Json.List();
            foreach (JsonData id in (System.Collections.IList)decks[i]["heroes"])
            {
                if (id == null || (string)id != heroId) kept.Add(id);
            }
            decks[i]["heroes"] = kept;
        }
        UserState.AddItem(user, Config.ItemAp, Json.Int(hero["salePrice"]));
        return Program.Success(user);
    }

    static JsonData QuestBegin(JsonData user, string questId)
    {
        if (questId == null || !dm.Quests.ContainsKey(questId)) return Refuse("Unknown quest " + questId);
        UserState.RefillHearts(user);
        if (UserState.Balance(user, Config.ItemHeart) < 1) return Refuse("No hearts left");
        user["profile"]["turns"] = Json.Int(user["profile"]["turns"]) - 1;
        user["questInProgress"] = questId;
        return Program.Success(user);
    }

    // A won quest earns every trophy whose condition the princess's final HP exceeds; a trophy
    // earned for the first time on this quest gives its rewards, and the first win pays the quest's
    // hero coin, if it has one. The xp goes to the user and, shared out, to the heroes of the deck
    // used.
    static JsonData QuestEnd(Call call)
    {
        JsonData user = call.user;
        JsonData p = user["profile"];
        string questId = call.Field("questId");
        if (questId == null || !dm.Quests.ContainsKey(questId)) return Refuse("Unknown quest " + questId);
        user["questInProgress"] = "";
        JsonData answer = Program.Success(user);
        if (call.Field("questCompleted") != "true") return answer;

        float finalHp = float.Parse(call.Field("finalHpPrincess") ?? "0", CultureInfo.InvariantCulture);
        JsonData progress = Json.Find(p["questsProgress"], "_id", questId);
        JsonData shown = Json.List();
        // An item given to the user and shown to the player.
        void Pay(string itemId, int amount)
        {
            UserState.AddItem(user, itemId, amount);
            JsonData item = new JsonData();
            item["item"] = itemId;
            item["amount"] = amount;
            shown.Add(item);
        }
        if (progress == null)
        {
            if (dm.Quests[questId].HasHeroCoin) Pay(Config.ItemHeroCoin, 1);
            progress = Record(questId);
            progress["earnTrophies"] = Json.List();
            p["questsProgress"].Add(progress);
        }
        bool newTrophy = false;
        foreach (ItemTrophy trophy in dm.Quests[questId].Trophies)
        {
            if (finalHp <= trophy.Condition || Json.Has(progress["earnTrophies"], trophy.Id)) continue;
            newTrophy = true;
            progress["earnTrophies"].Add(trophy.Id);
            JsonData count = Json.Find(p["trophies"], "_id", trophy.Id);
            if (count == null)
            {
                count = Record(trophy.Id);
                count["amount"] = 0;
                p["trophies"].Add(count);
            }
            count["amount"] = Json.Int(count["amount"]) + 1;
            JsonData rewards = Json.Find(p["rewards"], "_id", questId);
            if (rewards == null)
            {
                rewards = Record(questId);
                rewards["items"] = Json.List();
                p["rewards"].Add(rewards);
            }
            foreach (ItemPackContent reward in Config.TrophyRewards[trophy.Id])
            {
                Pay(reward.Id, reward.Amount);
                JsonData kept = Json.Find(rewards["items"], "_id", reward.Id);
                if (kept == null)
                {
                    kept = Record(reward.Id);
                    kept["amount"] = 0;
                    rewards["items"].Add(kept);
                }
                kept["amount"] = Json.Int(kept["amount"]) + reward.Amount;
            }
        }
        int xp = int.Parse(call.Field("levelXp") ?? "0");
        UserState.AddXp(user, xp);
        JsonData deck = Json.Find(p["decks"], "_id", call.Field("usedDeckId"));
        if (deck != null)
        {
            List<JsonData> heroes = new List<JsonData>();
            foreach (JsonData id in (System.Collections.IList)deck["heroes"])
            {
                JsonData hero = id == null ? null : Json.Find(p["heroes"], "_id", (string)id);
                if (hero != null) heroes.Add(hero);
            }
            foreach (JsonData hero in heroes) UserState.AddHeroXp(hero, xp / heroes.Count);
        }
        answer["showReward"] = shown;
        answer["earnedTrophies"] = newTrophy;
        return answer;
    }

    static JsonData GachaFree(JsonData user)
    {
        JsonData coin = null;
        foreach (JsonData c in (System.Collections.IList)user["profile"]["gachas"])
        {
            if (Json.Int(c["amount"]) > 0 && (coin == null || (string)c["_id"] == Config.RegularGacha)) coin = c;
        }
        if (coin == null) return Refuse("No free gacha coin");
        string coinId = (string)coin["_id"];
        UserState.AddGachaCoins(user, coinId, -1);
        JsonData hero = UserState.NewHero(user, UserState.Draw(dm.FreeGachaPacks.ContainsKey(coinId) ? coinId : Config.RegularGacha));
        return GachaAnswer(user, hero, coinId);
    }

    // The tutorial's draw is made once; asked again (the game restarted on that step) it answers the
    // same hero. The hero joins the first deck's first free slot, as the tutorial's next battle has it.
    static JsonData GachaTutorial(JsonData user)
    {
        JsonData hero = Json.Find(user["profile"]["heroes"], "_id", (string)user["tutorialHeroId"]);
        if (hero == null)
        {
            if (UserState.Balance(user, Config.ItemGachaCoin) > 0) UserState.AddGachaCoins(user, Config.RegularGacha, -1);
            hero = UserState.NewHero(user, UserState.Draw(Config.TutorialGacha));
            user["tutorialHeroId"] = hero["_id"];
            JsonData slots = user["profile"]["decks"][0]["heroes"];
            for (int i = 0; i < slots.Count; i++)
            {
                if (slots[i] != null) continue;
                slots[i] = hero["_id"];
                break;
            }
        }
        return GachaAnswer(user, hero, Config.RegularGacha);
    }

    static JsonData GachaAnswer(JsonData user, JsonData hero, string coinId)
    {
        JsonData answer = Program.Success(user);
        answer["hero"] = hero;
        answer["coin"] = coinId;
        return answer;
    }

    // For each daily gacha of the menu, the milliseconds left until it can be opened again.
    static JsonData CheckTimestamp(JsonData user)
    {
        JsonData answer = Program.Success(user);
        foreach (GachaMenuItem item in dm.GachaMenu)
        {
            if (!string.IsNullOrEmpty(item.DailyGachaId)) answer[item.DailyGachaId] = DailyWait(user, item.DailyGachaId);
        }
        return answer;
    }

    static long DailyWait(JsonData user, string dailyGachaId)
    {
        JsonData next = user["dailyGachas"].ContainsKey(dailyGachaId) ? user["dailyGachas"][dailyGachaId] : null;
        return Math.Max(0, Json.Long(next) - Program.Now);
    }

    // An open daily gacha gives one of its packs ("<daily id>_<n>") and waits dailyGachaInterval ms.
    static JsonData DailyGacha(JsonData user, string dailyGachaId)
    {
        JsonData answer = Program.Success(user);
        answer["dailyGiftId"] = "";
        if (dailyGachaId == null || DailyWait(user, dailyGachaId) > 0) return answer;
        List<string> packs = new List<string>();
        foreach (string id in dm.DailyGachaPacks.Keys)
        {
            if (id.StartsWith(dailyGachaId + "_")) packs.Add(id);
        }
        if (packs.Count == 0) return Refuse("Unknown daily gacha " + dailyGachaId);
        string packId = UserState.Pick(packs);
        foreach (DailyGachaContent content in dm.DailyGachaPacks[packId].Content) UserState.AddItem(user, content.ItemId, content.Amount);
        user["dailyGachas"][dailyGachaId] = Program.Now + long.Parse(UserState.Param("dailyGachaInterval"));
        answer = Program.Success(user);
        answer["dailyGiftId"] = packId;
        return answer;
    }

    // The step's name, as the game's step enums write it.
    static JsonData Step(JsonData user, string key, string step)
    {
        if (string.IsNullOrEmpty(step)) return Refuse("No step");
        user["profile"][key] = step;
        return Program.Success(user);
    }

    // Only a transaction the Mobage stand-in's bank recorded as paid ("<id> <item>") is completed,
    // once; it pays for one item pack whose BankId is that item.
    static JsonData CompleteIAP(JsonData user, string transactionId)
    {
        string paidFile = Mobage.BankDebit.PaidTransactionsFile;
        string paid = File.Exists(paidFile) ? Array.Find(File.ReadAllLines(paidFile), line => line.StartsWith(transactionId + " ")) : null;
        if (paid == null || Json.Has(Program.store.completedTransactions, transactionId))
        {
            return Refuse("Transaction not paid or already completed: " + transactionId);
        }
        Program.store.completedTransactions.Add(transactionId);
        JsonData transaction = Record(transactionId);
        transaction["item"] = paid.Substring(transactionId.Length + 1);
        user["paidTransactions"].Add(transaction);
        JsonData p = user["profile"];
        p["totalPaid"] = Json.Int(p["totalPaid"]) + 1;
        if (Json.Int(p["firstPurchase"]) == 0) p["firstPurchase"] = (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        JsonData answer = Program.Success(user);
        answer["transactionId"] = transactionId;
        return answer;
    }

    // The pack's BankId "<sku>_<price>x<currency>" names its price and currency: the bank's coins
    // are paid by one completed transaction for that BankId, any other currency is an item the user
    // holds.
    static JsonData BuyItem(JsonData user, string itemPackId)
    {
        if (itemPackId == null || !dm.ItemPacks.ContainsKey(itemPackId)) return Refuse("Unknown item pack " + itemPackId);
        ItemPack pack = dm.ItemPacks[itemPackId];
        int under = pack.BankId.IndexOf('_');
        int x = pack.BankId.IndexOf('x', under + 1);
        int price = int.Parse(pack.BankId.Substring(under + 1, x - under - 1));
        string currency = pack.BankId.Substring(x + 1);
        if (currency == Config.BankCurrency)
        {
            JsonData transaction = Json.Find(user["paidTransactions"], "item", pack.BankId);
            if (transaction == null) return Refuse("No paid transaction for " + pack.BankId);
            Json.RemoveAt(user["paidTransactions"], ((System.Collections.IList)user["paidTransactions"]).IndexOf(transaction));
        }
        else
        {
            if (!dm.Items.ContainsKey(currency) || UserState.Balance(user, currency) < price) return Refuse("Not enough " + currency);
            UserState.AddItem(user, currency, -price);
        }
        JsonData hero = null;
        foreach (ItemPackContent content in pack.Contents)
        {
            for (int i = 0; pack.Type == "HEROPack" && i < content.Amount; i++) hero = UserState.NewHero(user, UserState.Draw(content.Id));
            if (pack.Type != "HEROPack") UserState.AddItem(user, content.Id, content.Amount);
        }
        JsonData answer = Program.Success(user);
        if (hero != null) answer["hero"] = hero;
        answer["cost"] = pack.AccPrice;
        return answer;
    }

    static JsonData UpdateDecks(Call call)
    {
        JsonData p = call.user["profile"];
        JsonData decks = Json.List();
        for (int i = 0; call.Field("deck_" + i) != null || call.Array("deck_" + i).Count > 0; i++)
        {
            JsonData deck = Record(i < p["decks"].Count ? (string)p["decks"][i]["_id"] : i.ToString());
            deck["heroes"] = Json.List();
            foreach (string id in call.Array("deck_" + i))
            {
                if (id.Length > 0 && Json.Find(p["heroes"], "_id", id) == null) return Refuse("Unknown hero " + id);
                deck["heroes"].Add(id.Length > 0 ? id : null);
            }
            decks.Add(deck);
        }
        for (int i = decks.Count; i < p["decks"].Count; i++) decks.Add(p["decks"][i]);
        p["decks"] = decks;
        return Program.Success(call.user);
    }

    // Raises one stat of the hero one upgrade, paying the upgrade's cost in AP.
    static JsonData AssignAP(JsonData user, string heroId, string upgradeId)
    {
        JsonData hero = Json.Find(user["profile"]["heroes"], "_id", heroId);
        if (hero == null || upgradeId == null || !dm.HeroesStatsUpgrades.ContainsKey(upgradeId)) return Refuse("Unknown hero or upgrade");
        HeroStatUpgrade upgrade = dm.HeroesStatsUpgrades[upgradeId];
        JsonData levels = hero["baseStatsLevel"];
        int current = levels.ContainsKey(upgrade.Stat) ? dm.HeroesStatsUpgrades[(string)levels[upgrade.Stat]].UpgradeNum : 0;
        int cost = (int)upgrade.Cost;
        if (upgrade.UpgradeNum != current + 1 || UserState.Balance(user, Config.ItemAp) < cost) return Refuse("Upgrade not allowed: " + upgradeId);
        UserState.AddItem(user, Config.ItemAp, -cost);
        levels[upgrade.Stat] = upgradeId;
        return Program.Success(user);
    }

    static void SendMessage(JsonData from, string fbId, string type)
    {
        JsonData to = Program.store.UserOfFacebookId(fbId);
        if (type == FacebookShareMessage.REQ_TYPE.giftSent.ToString())
        {
            JsonData sent = Record(fbId);
            sent["ts"] = Program.Now;
            from["giftsSent"].Add(sent);
        }
        if (to == null) return;
        JsonData message = Record(Guid.NewGuid().ToString("N"));
        message["fbId"] = from["profile"]["fbId"];
        message["typeRequest"] = type;
        to["inbox"].Add(message);
    }

    static JsonData TakeMessage(JsonData user, string id)
    {
        JsonData message = Json.Find(user["inbox"], "_id", id);
        if (message != null) Json.RemoveAt(user["inbox"], ((System.Collections.IList)user["inbox"]).IndexOf(message));
        return message;
    }

    // What a message gives depends on its own type: a heart request is answered with a heart, a
    // heart adds one, a gift gives a gift drawn by rate (and, claimed with giftClaimAndSent, one back).
    static JsonData AcceptMessages(JsonData user, List<string> ids, string messageType)
    {
        JsonData gifts = Json.List();
        foreach (string id in ids)
        {
            JsonData message = TakeMessage(user, id);
            if (message == null) continue;
            string type = (string)message["typeRequest"];
            string sender = (string)message["fbId"];
            if (type == FacebookShareMessage.REQ_TYPE.heartRequest.ToString())
            {
                SendMessage(user, sender, FacebookShareMessage.REQ_TYPE.heartGiven.ToString());
            }
            else if (type == FacebookShareMessage.REQ_TYPE.heartGiven.ToString())
            {
                UserState.AddItem(user, Config.ItemHeart, 1);
            }
            else
            {
                Gift gift = DrawGift();
                UserState.AddItem(user, gift.ItemId, gift.Amount);
                gifts.Add(gift.Id);
                if (messageType == FacebookShareMessage.REQ_TYPE.giftClaimAndSent.ToString())
                {
                    SendMessage(user, sender, FacebookShareMessage.REQ_TYPE.giftClaimAndSent.ToString());
                }
            }
        }
        JsonData answer = Program.Success(user);
        answer["ownGifts"] = gifts;
        return answer;
    }

    static Gift DrawGift()
    {
        float total = 0;
        foreach (Gift g in dm.Gifts.Values) total += g.Rate;
        float roll = UserState.Chance() * total;
        Gift last = null;
        foreach (Gift g in dm.Gifts.Values)
        {
            last = g;
            roll -= g.Rate;
            if (roll < 0) break;
        }
        return last;
    }

    // Friends already sent a gift within the last day.
    static JsonData BlackList(JsonData user)
    {
        JsonData list = Json.List();
        foreach (JsonData sent in (System.Collections.IList)user["giftsSent"])
        {
            if (Program.Now - Json.Long(sent["ts"]) < 24L * 3600 * 1000) list.Add(sent["_id"]);
        }
        JsonData answer = Program.Success(user);
        answer["blackList"] = list;
        return answer;
    }

    // Each known friend's furthest quest (by region and quest order) with its trophies.
    static JsonData FriendsProgress(JsonData user, List<string> fbIds)
    {
        JsonData list = Json.List();
        foreach (string fbId in fbIds)
        {
            JsonData friend = fbId.Length > 0 ? Program.store.UserOfFacebookId(fbId) : null;
            if (friend == null) continue;
            JsonData last = null;
            long lastOrder = -1;
            foreach (JsonData progress in (System.Collections.IList)friend["profile"]["questsProgress"])
            {
                Quest quest = dm.Quests[(string)progress["_id"]];
                long order = (long)dm.Regions.FindIndex(r => r.Id == quest.RegionId) * 10000 + quest.Seq;
                if (order > lastOrder) { last = progress; lastOrder = order; }
            }
            if (last == null) continue;
            JsonData entry = new JsonData();
            entry["fbId"] = fbId;
            entry["lastQuest"] = last;
            list.Add(entry);
        }
        JsonData answer = Program.Success(user);
        answer["progress"] = list;
        return answer;
    }

    // "#<achievement>#&<and condition>&$<amount>$..." holds the totals counted so far; an
    // achievement whose every condition reaches its amount is unlocked and answered in "id".
    static JsonData AddAchievements(JsonData user, string information)
    {
        JsonData unlocked = Json.List();
        string[] parts = information.Split('#');
        for (int i = 1; i + 1 < parts.Length; i += 2)
        {
            if (!dm.Achievements.ContainsKey(parts[i])) continue;
            Achievement achievement = dm.Achievements[parts[i]];
            JsonData record = Json.Find(user["profile"]["achievements"], "_id", achievement.Id);
            if (record == null)
            {
                record = Record(achievement.Id);
                record["status"] = 0;
                record["conditions"] = Json.List();
                foreach (AndCondition and in achievement.AndConditions)
                {
                    JsonData condition = Record(and.Id);
                    condition["status"] = 0;
                    condition["currentAmount"] = 0;
                    record["conditions"].Add(condition);
                }
                user["profile"]["achievements"].Add(record);
            }
            record["timeStampAchievement"] = Program.Now;
            foreach (Match m in Regex.Matches(parts[i + 1], @"&([^&]*)&\$(-?\d+)\$"))
            {
                AndCondition and = achievement.AndConditions.Find(a => a.Id == m.Groups[1].Value);
                if (and == null) continue;
                JsonData condition = Json.Find(record["conditions"], "_id", and.Id);
                condition["currentAmount"] = int.Parse(m.Groups[2].Value);
                condition["status"] = Json.Int(condition["currentAmount"]) >= and.DistinctiveElementAmount ? 1 : 0;
            }
            bool done = true;
            foreach (JsonData condition in (System.Collections.IList)record["conditions"]) done &= Json.Int(condition["status"]) == 1;
            if (done && Json.Int(record["status"]) == 0)
            {
                record["status"] = 1;
                unlocked.Add(achievement.Id);
            }
        }
        JsonData answer = Program.Success(user);
        answer["id"] = unlocked;
        return answer;
    }
}
