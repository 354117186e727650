/*
 * Gathers every localization key that the screens build from the loaded configuration, plus a
 * fixed list of literal keys, and checks each against Localization. GameWorld.Login runs first,
 * and only then are DataModel.current and Localization.instance read. The keys come from the
 * regions, quests, heroes, enemies, roles, spells, items, stats, gacha menu, hints, common dialogs
 * and inbox message types, each with its own naming pattern. A single assertion then lists any key
 * that has no text.
 */
namespace GameTests;

using System.Collections.Generic;
using System.Linq;
using Xunit;

public class LanguageTests
{
	// Every key a screen builds from the loaded configuration's ids, and some literal ones, has a
	// text in the language file (a missing key would be shown as it is).
	[Fact]
	public void EveryKeyAScreenReadsHasText()
	{
		GameWorld.Login();
		DataModel dm = DataModel.current;
		// Literal keys that are not derived from any id: tutorial steps, popup titles and one
		// continue dialog line.
		var keys = new List<string> { "tut_tap_hero_icon", "tut_drag_hero", "ok_heroCapacity_title", "YesNo_sellHero", "continueConfirmationTitleText",
			"retreat_title", "purchase_result_title", "gacha_no_free_coins_title", "send_heart_ok_title", "upgrade_guest_fb_title", "continue_dialog_7" };
		keys.AddRange(dm.Regions.Select(r => r.Id + "_name"));
		keys.AddRange(dm.Quests.Keys.SelectMany(q => new[] { q + "_name", q + "_description" }));
		// Heroes and enemies share the four per-character patterns; for an id c this gives c_name,
		// c_description, c_special and c_special_name.
		keys.AddRange(dm.Heroes.Keys.Concat(dm.Enemies.Keys).SelectMany(c => new[] { c + "_name", c + "_description", c + "_special", c + "_special_name" }));
		// Only enemies add the _hp and _speed keys.
		keys.AddRange(dm.Enemies.Keys.SelectMany(e => new[] { e + "_hp", e + "_speed" }));
		keys.AddRange(dm.Roles.Keys.SelectMany(r => new[] { "role_" + r + "_name", "role_" + r + "_desc" }));
		keys.AddRange(dm.Spells.Keys.Select(s => s + "_spell").Concat(dm.Items.Keys.Select(i => "item_" + i)));
		keys.AddRange(dm.Stats.Keys.SelectMany(s => new[] { s, s + "_description" }));
		// Each gacha menu entry adds a title and a description keyed by its Id, and its
		// GachaSceneTextKey is used as a key as it stands.
		keys.AddRange(dm.GachaMenu.SelectMany(g => new[] { "gacha_title_" + g.Id, "gacha_description_" + g.Id, g.GachaSceneTextKey }));
		keys.AddRange(dm.Hints.Values.SelectMany(h => h.HintList));
		// Dialog texts are flattened through three levels: each dialog's descriptions, their
		// sequences, then each sequence's texts.
		keys.AddRange(dm.CommonDialogs.SelectMany(d => d.Descriptions).SelectMany(d => d.Sequences).SelectMany(q => q.Texts));
		keys.AddRange(new[] { "heartRequest", "heartGiven", "giftSent", "giftClaim", "giftClaimAndSent" }.SelectMany(t => new[] { "inbox_" + t + "_title", "inbox_" + t + "_message" }));
		// Get returning the key itself counts as missing, so any failure names every missing key
		// at once rather than stopping at the first.
		Assert.Empty(keys.Where(k => Localization.instance.Get(k) == k));
	}
}
