/*
 * Test-mode game-element request that packs one preset hand per user into an SFSArray.
 */
using Sfs2X.Entities.Data;

public class TestModeRequest : RequestBase
{
    public TestModeRequest(HandOrderCard[] hand)
    {
        command = (byte) eProtocals.GAME_ELEMEMT;
        action = (byte) eTLMNAction.TEST_MODE;
        var array = new SFSArray();
        // Each HandOrderCard becomes one SFSObject holding its userName and cards strings, in
        // input order; an empty hand array yields an empty SFSArray.
        foreach (var _order in hand)
        {
            var obj = new SFSObject();
            obj.PutUtfString("userName", _order.username);
            obj.PutUtfString("cards", _order.cards);
            array.AddSFSObject(obj);
        }

        handsOrdered = array;
    }


    public byte command { get; set; }

    public byte action { get; set; } //test mode

    public SFSArray handsOrdered { get; set; } // SFSArray mảng các SFSObject
}

public class HandOrderCard
{
    public HandOrderCard()
    {
    }

    public string username { get; set; }

    public string cards { get; set; }
}
