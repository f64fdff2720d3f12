/*
 * Tests the message centre through an NFrame with an NFMessagePool child and NMessageControl
 * listeners. A listener names its ids in InterestAdd and records every message it handles. The
 * tests post with pool.Add and step time with EngineLoop.RunFrame, checking which listener gets
 * what and when the queue empties. They cover addressing by id, replies posted during handling and
 * destroyed receivers.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// NL.Message.MessageCenterCore as the game uses it: NFrame's NFMessagePool and NMessageControl receivers.
public class MessageCenterTests : WorldTest
{
    // A control that listens for Ids, records what it gets and may post a reply message.
    class Listener : NMessageControl
    {
        public int[] Ids;
        public int ReplyTo = -1, ReplyWith;
        public List<string> Got = new List<string>();

        protected override void InterestAdd(ref List<int> _ListOfID) { _ListOfID.AddRange(Ids); }

        protected override bool HandleMessage(int _MessageID, string _Sender, string _Reciver, int _L, int _H, object _Data)
        {
            // The record format is id:sender>receiver:L,H:data. Null data adds nothing, which
            // gives "1001:>NC_ALL:0,0:".
            Got.Add(_MessageID + ":" + _Sender + ">" + _Reciver + ":" + _L + "," + _H + ":" + _Data);
            // The reply uses the listener's own NID as the sender and "any" as the receiver.
            if (_MessageID == ReplyTo) NFrame.MessagePool.Add(ReplyWith, NID, "any", 0, 0, null);
            return true;
        }
    }

    static NFMessagePool Pool()
    {
        GameObject root = new GameObject("NFrame");
        new GameObject("Pool").transform.SetParent(root.transform);
        // The pool component sits on root/Pool before NFrame is added, and the test then reaches
        // it only through the static NFrame.MessagePool.
        root.transform.Find("Pool").gameObject.AddComponent<NFMessagePool>();
        root.AddComponent<NFrame>();
        return NFrame.MessagePool;
    }

    static Listener Listen(string nid, params int[] ids)
    {
        // NID and Ids are set right after AddComponent; the listener registers them on the next
        // RunFrame.
        Listener l = new GameObject(nid).AddComponent<Listener>();
        l.NID = nid;
        l.Ids = ids;
        return l;
    }

    [Fact]
    public void PoolHandsMessagesOnlyToReceiversRegisteredForTheirId()
    {
        NFMessagePool pool = Pool();
        Listener a = Listen("A", 1001, 7);
        Listener b = Listen("B", 8);
        EngineLoop.RunFrame();
        // After the first frame, A has received 1001, the id it listed, from an empty sender to
        // NC_ALL. B, which lists only 8, has received nothing.
        Assert.Equal(new[] { "1001:>NC_ALL:0,0:" }, a.Got);

        pool.Add(7, "S", "A", 3, 4, "data");
        pool.Add(9, "S", "B", 0, 0, null);
        Assert.Equal(2, pool.QueueCount);
        EngineLoop.RunFrame();

        // Message 9 is addressed to B but B never registered id 9, so it is dropped. The frame
        // still drains both queued messages.
        Assert.Equal(new[] { "1001:>NC_ALL:0,0:", "7:S>A:3,4:data" }, a.Got);
        Assert.Empty(b.Got);
        Assert.Equal(0, pool.QueueCount);
    }

    [Fact]
    public void MessagesPostedWhileHandlingWaitAndDestroyedReceiversGetNothing()
    {
        NFMessagePool pool = Pool();
        Listener a = Listen("A", 7);
        a.ReplyTo = 7;
        a.ReplyWith = 8;
        Listener b = Listen("B", 8);
        EngineLoop.RunFrame();

        pool.Add(7, "S", "A", 0, 0, null);
        EngineLoop.RunFrame();
        Assert.Single(a.Got);
        Assert.Empty(b.Got);
        // A's reply, posted while message 7 was being handled, waits in the queue and reaches B
        // one frame later.
        Assert.Equal(1, pool.QueueCount);
        EngineLoop.RunFrame();
        Assert.Equal(new[] { "8:A>any:0,0:" }, b.Got);

        Object.Destroy(b.gameObject);
        EngineLoop.RunFrame();
        pool.Add(8, "S", "B", 0, 0, null);
        EngineLoop.RunFrame();
        // After B is destroyed and a frame passes, a message for B is taken off the queue but
        // never reaches it.
        Assert.Single(b.Got);
        Assert.Equal(0, pool.QueueCount);
    }
}
