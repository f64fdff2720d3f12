/*
 * Feeds small hand-written tables to the real reader components and checks how rows become
 * records: a byte-order mark, CRLF line ends, blank lines, empty or repeated keys, non-numeric or
 * missing cells, and semicolon lists of id=count pairs. Each reader is a component given a
 * TextAsset and a separator character, and it is read only after EngineLoop.RunFrame, so every
 * test runs one frame before asserting.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The table rules the game's readers rest on (NLTable, NLIni, NLSerialer), checked through the readers themselves.
public class TableRulesTests : WorldTest
{
    /// <summary>
    /// Six data lines: a normal row, a blank line, a row with an empty key, a row with a
    /// non-numeric overlay and an empty point, a repeat of key 101, and a row with only two cells.
    /// </summary>
    const string DepotTable = "\uFEFFid\tname\toverlay\tpoint\tlife\tstate\r\n"
        + "101\tStar\t99\t2.5\t0.75\tnew\r\n"
        + "\r\n"
        + "\tNoKey\t1\t1\t1\tx\r\n"
        + "102\tGem\tlots\t\t3\tok\r\n"
        + "101\tStarAgain\t1\t9\t9\tdup\r\n"
        + "103\tShort\r\n";

    /// <summary>
    /// Builds the reader on its own GameObject with a tab separator; nothing is parsed until a
    /// frame runs.
    /// </summary>
    static T Reader<T>(string table) where T : BCInfoReader
    {
        T reader = new GameObject(typeof(T).Name).AddComponent<T>();
        reader.Info = new TextAsset(table);
        reader.CharSplite = BCCharSplite.csTab;
        return reader;
    }

    [Fact]
    public void DepotReadsBomCrlfBlankAndRepeatedKeysAndTypedColumns()
    {
        BDepot depot = Reader<BDepot>(DepotTable);
        EngineLoop.RunFrame();

        // "id" without the byte-order mark shows the mark is removed from the first header.
        Assert.Equal("id", depot.Key);
        // Five non-blank data lines are counted as loaded, but only three become records: the
        // empty-key row and the second 101 are dropped, and the first 101 ("Star") is kept.
        Assert.Equal(5, depot.CountLoaded);
        Assert.Equal(new[] { "Star", "Gem", "Short" }, Enumerable.Range(0, depot.Count).Select(i => depot[i].name));
        BDItemInfo star = depot.GetItemInfoById(101);
        Assert.Equal(101, star.id);
        Assert.Equal(99, star.overlay);
        Assert.Equal(2.5f, star.point);
        Assert.Equal(0.75f, star.life);
        Assert.Equal("new", star.state);
        BDItemInfo gem = depot.GetItemInfoById(102);
        // "lots" in the overlay column reads as 0, and the empty point cell reads as 0f.
        Assert.Equal(0, gem.overlay);
        Assert.Equal(0f, gem.point);
        BDItemInfo shorter = depot.GetItemInfoById(103);
        // Columns missing from the short row default to 0 and "".
        Assert.Equal(0, shorter.overlay);
        Assert.Equal("", shorter.state);
        Assert.Null(depot.GetItemInfoById(104));
    }

    [Fact]
    public void ItemListsSplitIdCountPairsAndMatchOddsByPosition()
    {
        // Sets the shared depot so the gift and drop code can look up item info, such as the name
        // "Star" checked below.
        BBase.DEPOT = Reader<BDepot>(DepotTable);
        BCGiftInfo info = Reader<BCGiftInfo>("ID\tGiftID\tItemGroup\tOdds\n"
            + "1\t500\t101=2;102=5;abc=3;\t30;0\n"
            + "2\t501\t103=1\t\n");
        BGiftCenter gifts = info.gameObject.AddComponent<BGiftCenter>();
        gifts.GiftInfo = info;
        EngineLoop.RunFrame();

        // Odds pair with items by position: 30 and 0 go to the first two, and the third, which has
        // no odds, gets 100. The unparsable id "abc" becomes 0, and the empty entry after the
        // trailing semicolon adds nothing.
        Assert.Equal(new[] { "101x2@30", "102x5@0", "0x3@100" }, gifts.GetGiftShowingData(500).Select(d => d.ID + "x" + d.Count + "@" + d.Odds));
        Assert.Equal(new[] { "103x1@100" }, gifts.GetGiftShowingData(501).Select(d => d.ID + "x" + d.Count + "@" + d.Odds));
        for (int i = 0; i < 20; i++)
        {
            // Over 20 rolls, the item with odds 0 never drops and the item with odds 100 always
            // does.
            List<int> rolled = gifts.GetGift(500).Select(d => d.ID).ToList();
            Assert.DoesNotContain(102, rolled);
            Assert.Contains(0, rolled);
        }

        BDItemGroup dropped = BDDrop.AddDrop(new GameObject("Enemy"), "101=2;abc=4;102=3;103=1", "100;100;0").Drop();
        // From four entries, only 101 and 103 drop: 102 has odds 0, and the "abc" entry is not in
        // the result. The fourth entry, which has no odds, drops like one at 100.
        Assert.Equal(2, dropped.Count);
        Assert.Equal(2, dropped[101].Count);
        Assert.Equal("Star", dropped[101].Info.name);
        Assert.Null(dropped[102]);
        Assert.Equal(1, dropped[103].Count);
        BDDrop half = BDDrop.AddDrop(new GameObject("Half"), "104=1", "50");
        // With odds 50 over 200 rolls the expected count is 100; the 60–140 range leaves a wide
        // margin for chance.
        Assert.InRange(Enumerable.Range(0, 200).Count(i => half.Drop()[104] != null), 60, 140);
    }

    [Fact]
    public void HangarLinksPlanesToRolesAndLevelsAndEnhancements()
    {
        BHangar hangar = new GameObject("Hangar").AddComponent<BHangar>();
        hangar.CharSplite = BCCharSplite.csComma;
        // Role ids 1, 0, 1 and 2: the row with id 0 and the repeat of 1 are dropped, so the keys
        // are {1, 2} and the first row's name "Ace" is kept.
        hangar.Text_RoleList = new TextAsset("id,name,unlocktype,spend\n1,Ace,0,\n0,Nobody,0,\n1,AceAgain,1,\n2,Bee,2,1=500\n");
        hangar.Text_RoleLevel = new TextAsset("id,roleid,level,att,hp,spend\n101,1,1,10,100,\n102,1,2,12.5,120,1=50\n103,9,1,1,1,\n");
        // Planes are grouped under their roleid. Plane 31 names role 9, which does not exist, so
        // it sits in no role, yet GetPlane(31) still finds it.
        hangar.Text_PlaneList = new TextAsset("id,name,att,hp,roleid\n11,F11,5.5,50,1\n12,F12,6,60,1\n21,F21,7,70,2\n31,Lone,1,1,9\n");
        hangar.Text_PlaneLevel = new TextAsset("planeid,level\n11,1\n");
        // Two rows for plane 11 at level 1: the first, with spend "1=10", is the one returned.
        hangar.Text_PlaneEnhATT = new TextAsset("id,planeid,level,max,spend\n1,11,1,3,1=10\n2,11,1,3,1=99\n3,77,1,1,1=1\n");
        EngineLoop.RunFrame();

        Assert.Equal(new[] { 1, 2 }, hangar.mRoles.Keys.OrderBy(k => k));
        Assert.Equal("Ace", hangar.GetRole(1).name);
        Assert.Equal(new[] { 11, 12 }, hangar.GetRole(1).Planes.Keys.OrderBy(k => k));
        Assert.Equal(new[] { 21 }, hangar.GetRole(2).Planes.Keys);
        Assert.Equal(12.5f, hangar.GetRoleLeve(1, 2).att);
        Assert.Equal("1=50", hangar.GetRoleLeve(1, 2).spend);
        Assert.Equal(5.5f, hangar.GetPlane("11").att);
        Assert.Equal("Lone", hangar.GetPlane(31).name);
        Assert.Equal("1=10", hangar.GetPlaneATTEnhance(11, 1).spend);
        Assert.Equal(3, hangar.GetPlaneATTEnhance(11, 1).max);
        // No HP enhancement table is given, so the lookup returns null.
        Assert.Null(hangar.GetPlaneHPEnhance(11, 1));
    }
}
